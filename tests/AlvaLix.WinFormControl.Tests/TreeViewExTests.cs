using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Xunit;

namespace AlvaLix.WinFormControl.Tests
{
    public class TreeViewExTests
    {
        static readonly Color Selected = Color.FromArgb(252, 235, 169);
        static readonly Color Hot = Color.FromArgb(195, 226, 248);

        static TreeNodeEx Node(string text, params TreeNodeEx[] children)
        {
            TreeNodeEx node = new TreeNodeEx { Text = text };
            node.Nodes.AddRange(children);
            return node;
        }

        static Bitmap Solid(Color color)
        {
            Bitmap bitmap = new Bitmap(16, 16);
            using (Graphics g = Graphics.FromImage(bitmap))
            {
                g.Clear(color);
            }
            return bitmap;
        }

        /// <summary>
        /// A (B (D), C) and E, built before the tree is shown, with 20 px rows and a red image,
        /// blue when selected; in the given form, if any, before the nodes.
        /// </summary>
        static TreeViewEx NewTree(out Dictionary<string, TreeNodeEx> nodes, Form form = null)
        {
            TreeViewEx tree = new TreeViewEx { ItemHeight = 20, ImageList = new ImageList() };
            if (form != null)
            {
                form.Controls.Add(tree);
            }
            tree.ImageList.Images.Add(Solid(Color.Red));
            tree.ImageList.Images.Add(Solid(Color.Blue));
            tree.SelectedImageIndex = 1;
            TreeNodeEx d = Node("D");
            TreeNodeEx b = Node("B", d);
            TreeNodeEx c = Node("C");
            TreeNodeEx a = Node("A", b, c);
            TreeNodeEx e = Node("E");
            tree.Nodes.AddRange(new[] { a, e });
            nodes = new[] { a, b, c, d, e }.ToDictionary(n => n.Text);
            return tree;
        }

        /// <summary>
        /// The shown rows from the top, each as its text and its indentation.
        /// </summary>
        static string Rows(TreeViewEx tree)
        {
            return string.Join(" ", tree.Controls.Cast<TreeNodeEx>().Where(n => n.Visible).OrderBy(n => n.Top)
                .Select(n => n.Text + "@" + n.Top + "+" + Picture(n).Left));
        }

        static PictureBox Picture(TreeNodeEx node)
        {
            return node.Controls.OfType<PictureBox>().Single();
        }

        static Color ImageColor(TreeNodeEx node)
        {
            return ((Bitmap)Picture(node).Image).GetPixel(8, 8);
        }

        [Fact]
        public void TreeViewEx_ShowsRowsByLevelAndExpandsAndCollapses()
        {
            Dictionary<string, TreeNodeEx> n;
            // As a caller's form does: the rows are added while the form is not shown yet.
            Form form = new Form();
            TreeViewEx tree = NewTree(out n, form);
            List<string> events = new List<string>();
            tree.BeforeExpand += (s, e) => events.Add((s == tree) + " BeforeExpand " + e.Node.Text);
            tree.AfterExpand += (s, e) => events.Add((s == tree) + " AfterExpand " + e.Node.Text);
            tree.BeforeCollapse += (s, e) => events.Add((s == tree) + " BeforeCollapse " + e.Node.Text);
            tree.AfterCollapse += (s, e) => events.Add((s == tree) + " AfterCollapse " + e.Node.Text);
            using (form)
            {
                form.Show();
                Assert.Equal("A@0+0 E@20+0", Rows(tree));
                Assert.Equal(5, tree.Controls.Count);

                n["A"].Expand();
                Assert.Equal("A@0+0 B@20+20 C@40+20 E@60+0", Rows(tree));
                Assert.Equal(new[] { "True BeforeExpand A", "True AfterExpand A" }, events);
                Assert.Equal(tree.Width, n["B"].Width);

                tree.ExpandAll();
                Assert.Equal("A@0+0 B@20+20 D@40+40 C@60+20 E@80+0", Rows(tree));
                Assert.Equal(2, n["D"].Level);
                Assert.Equal(1, n["C"].Index);

                events.Clear();
                n["A"].Collapse();
                Assert.Equal("A@0+0 E@20+0", Rows(tree));
                Assert.Equal(new[] { "True BeforeCollapse A", "True AfterCollapse A" }, events);
            }
        }

        [Fact]
        public void TreeViewEx_BeforeHandlersCanKeepNodeShutOrOpen()
        {
            Dictionary<string, TreeNodeEx> n;
            TreeViewEx tree = NewTree(out n);
            int after = 0;
            tree.AfterExpand += (s, e) => after++;
            tree.AfterCollapse += (s, e) => after++;
            using (Ui.Show(tree))
            {
                tree.BeforeExpand += (s, e) => e.Cancel = e.Node.Text == "A";
                n["A"].Expand();
                Assert.False(n["A"].IsExpanded);
                Assert.Equal("A@0+0 E@20+0", Rows(tree));

                n["B"].Expand();
                tree.BeforeCollapse += (s, e) => e.Cancel = true;
                n["B"].Collapse();
                Assert.True(n["B"].IsExpanded);
                Assert.Equal(1, after);
            }
        }

        [Fact]
        public void TreeViewEx_ClickSelectsAndDoubleClickToggles()
        {
            Dictionary<string, TreeNodeEx> n;
            TreeViewEx tree = NewTree(out n);
            List<string> events = new List<string>();
            tree.AfterSelect += (s, e) => events.Add("AfterSelect " + e.Node.Text);
            tree.NodeMouseClick += (s, e) => events.Add("NodeMouseClick " + e.Node.Text);
            tree.NodeMouseDoubleClick += (s, e) => events.Add("NodeMouseDoubleClick " + e.Node.Text);
            using (Ui.Show(tree))
            {
                Assert.True(Ui.Same(Color.Red, ImageColor(n["A"])));
                Ui.Call(n["A"].Controls.OfType<Label>().Single(), "OnMouseClick", Ui.Mouse(2, 2));
                Assert.Same(n["A"], tree.SelectedNode);
                Assert.Equal(new[] { "AfterSelect A", "NodeMouseClick A" }, events);
                Assert.True(Ui.Same(Selected, n["A"].BackColor));
                Assert.True(Ui.Same(Color.Blue, ImageColor(n["A"])));

                events.Clear();
                Ui.Call(n["E"], "OnMouseDoubleClick", Ui.Mouse(2, 2));
                Assert.Equal(new[] { "AfterSelect E", "NodeMouseDoubleClick E" }, events);
                Assert.False(n["E"].IsExpanded);
                Assert.True(Ui.Same(Color.White, n["A"].BackColor));
                Assert.True(Ui.Same(Color.Red, ImageColor(n["A"])));

                Ui.Call(Picture(n["A"]), "OnMouseDoubleClick", Ui.Mouse(2, 2));
                Assert.True(n["A"].IsExpanded);
                Ui.Call(n["A"], "OnMouseDoubleClick", Ui.Mouse(2, 2));
                Assert.False(n["A"].IsExpanded);
            }
        }

        [Fact]
        public void TreeViewEx_HoverColoursRowAndRaisesHotAndPhotoEvents()
        {
            Dictionary<string, TreeNodeEx> n;
            TreeViewEx tree = NewTree(out n);
            List<string> events = new List<string>();
            tree.TreeNodeExHotChange += (s, e) => events.Add("Hot " + (e.Node == null ? "none" : e.Node.Text));
            tree.NodePhotoMouseEnter += (s, e) => events.Add("PhotoEnter " + e.Node.Text);
            tree.NodePhotoMouseLeave += (s, e) => events.Add("PhotoLeave " + e.Node.Text);
            using (Ui.Show(tree))
            {
                Ui.Call(n["E"], "OnMouseEnter", EventArgs.Empty);
                Assert.Same(n["E"], tree.HotNode);
                Assert.True(Ui.Same(Hot, n["E"].BackColor));
                Ui.Call(n["E"], "OnMouseLeave", EventArgs.Empty);
                Assert.Null(tree.HotNode);
                Assert.True(Ui.Same(Color.White, n["E"].BackColor));

                // The selected row keeps its colour under the pointer.
                tree.SelectedNode = n["A"];
                Ui.Call(Picture(n["A"]), "OnMouseEnter", EventArgs.Empty);
                Assert.True(Ui.Same(Selected, n["A"].BackColor));
                Ui.Call(Picture(n["A"]), "OnMouseLeave", EventArgs.Empty);
                Assert.Equal(new[] { "Hot E", "Hot none", "Hot A", "PhotoEnter A", "Hot none", "PhotoLeave A" }, events);
            }
        }

        [Fact]
        public void TreeViewEx_RemovesInsertsAndReplacesWholeSubtrees()
        {
            Dictionary<string, TreeNodeEx> n;
            TreeViewEx tree = NewTree(out n);
            using (Ui.Show(tree))
            {
                tree.ExpandAll();
                n["B"].Remove();
                Assert.Null(n["B"].ParentNode);
                Assert.DoesNotContain(n["B"], tree.Controls.Cast<Control>());
                Assert.DoesNotContain(n["D"], tree.Controls.Cast<Control>());
                Assert.Equal("A@0+0 C@20+20 E@40+0", Rows(tree));

                n["A"].Nodes.Insert(0, n["B"]);
                Assert.Equal("A@0+0 B@20+20 D@40+40 C@60+20 E@80+0", Rows(tree));

                TreeNodeEx f = Node("F", Node("G"));
                tree.Nodes[1] = f;
                Assert.DoesNotContain(n["E"], tree.Controls.Cast<Control>());
                Assert.Same(tree.Nodes[0].ParentNode, f.ParentNode);
                Assert.Equal("A@0+0 B@20+20 D@40+40 C@60+20 F@80+0", Rows(tree));

                n["A"].Nodes.Clear();
                Assert.Equal(3, tree.Controls.Count);
                tree.Nodes.RemoveAt(0);
                Assert.Equal("F@0+0", Rows(tree));
                Assert.Throws<ArgumentOutOfRangeException>(() => tree.Nodes[1]);
            }
        }

        class ByText : IComparer
        {
            public int Compare(object x, object y)
            {
                return string.CompareOrdinal(((TreeNodeEx)x).Text, ((TreeNodeEx)y).Text);
            }
        }

        [Fact]
        public void TreeViewEx_SortsTopLevelRowsWithTheirChildren()
        {
            TreeViewEx tree = new TreeViewEx { ItemHeight = 20 };
            using (Ui.Show(tree))
            {
                TreeNodeEx b = Node("b", Node("b1"));
                tree.Nodes.AddRange(new[] { b, Node("c"), Node("a") });
                b.Expand();
                tree.Sort();
                Assert.Equal("b@0+0 b1@20+20 c@40+0 a@60+0", Rows(tree));

                tree.TreeExSort = new ByText();
                tree.Sort();
                Assert.Equal("a@0+0 b@20+0 b1@40+20 c@60+0", Rows(tree));

                tree.Sorted = true;
                tree.Nodes.Add(Node("ab"));
                Assert.Equal("a ab b c", string.Join(" ", tree.Nodes.Cast<TreeNodeEx>().Select(x => x.Text)));
            }
        }

        [Fact]
        public void TreeViewEx_SetNodeHeightMovesRowsBelow()
        {
            Dictionary<string, TreeNodeEx> n;
            TreeViewEx tree = NewTree(out n);
            using (Ui.Show(tree))
            {
                tree.SetNodeHeight(null, 0, n["A"], 40);
                Assert.Equal("A@0+0 E@40+0", Rows(tree));
                tree.SetNodeHeight(n["A"], 20, n["E"], 30);
                Assert.Equal("A@0+0 E@20+0", Rows(tree));
                Assert.Equal(30, n["E"].Height);
            }
        }

        [Fact]
        public void TreeViewEx_RaisesImageIndexEventsOnlyOnChange()
        {
            TreeViewEx tree = new TreeViewEx();
            List<string> events = new List<string>();
            tree.ImageIndexChanged += (s, e) => events.Add("ImageIndex " + tree.ImageIndex);
            tree.SelectedImageIndexChanged += (s, e) => events.Add("SelectedImageIndex " + tree.SelectedImageIndex);
            tree.ImageList = new ImageList();
            tree.ImageIndex = 0;
            tree.SelectedImageIndex = 2;
            Assert.Equal(new[] { "ImageIndex 0", "SelectedImageIndex 0", "SelectedImageIndex 2" }, events);
        }
    }
}
