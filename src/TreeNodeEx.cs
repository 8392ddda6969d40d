/*
 * Each node is a row control holding a picture and a caption. The tree's shape lives in the Child
 * lists, linked upward through parentNode. Only the hidden root, built by the constructor that
 * takes a tree, stores that tree; every other node finds it by walking up. When a subtree is
 * attached or detached, each of its nodes is added to or removed from the tree's Controls
 * directly: descendants first, each with IsRelationAdd or IsRelationDelete raised, and the node
 * itself last. Expand and Collapse raise the tree's cancellable before events, flip isExpanded,
 * ask the tree to LoadControl, and then raise the after events. When a row lands in a TreeViewEx,
 * it sizes itself to the tree, tracks the tree's width, picks its image and indents itself by
 * Level.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

namespace AlvaLix.WinFormControl
{
    /// <summary>
    /// TreeViewEx 的一行。每个节点（任意层级）都直接放在树的 Controls 中，
    /// 由树的 LoadControl 自上而下排列；缩进由节点自己按 Level 绘制。
    /// </summary>
    public class TreeNodeEx : UserControl
    {
        private System.ComponentModel.IContainer components = null;
        private PictureBox pictureBox1;
        private Label label1;

        /// <summary>
        /// Only the hidden root holds its tree here; every other node finds it through ParentNode.
        /// </summary>
        private TreeViewEx treeView;
        /// <summary>
        /// The control this row was last placed in, so its SizeChanged can be unhooked.
        /// </summary>
        private Control host;
        /// <summary>
        /// Null for the hidden root and for detached nodes. TreeView, Level and Index all walk this
        /// link.
        /// </summary>
        private TreeNodeEx parentNode;
        private TreeNodeExCollection nodes;
        /// <summary>
        /// Starts false for ordinary nodes, so a newly attached child's subtree stays hidden until
        /// Expand. The root constructor sets it to true so that top-level rows show.
        /// </summary>
        private bool isExpanded;
        /// <summary>
        /// True only for the duration of a descendant's Controls.Add inside Insert.
        /// </summary>
        private bool isRelationAdd;
        /// <summary>
        /// True only for the duration of a descendant's Controls.Remove inside RemoveDescendants.
        /// </summary>
        private bool isRelationDelete;

        /// <summary>
        /// 子节点
        /// </summary>
        internal List<TreeNodeEx> Child = new List<TreeNodeEx>();

        /// <summary>
        /// 树的隐藏根节点，总是展开
        /// </summary>
        public TreeNodeEx(TreeViewEx treeView)
            : this()
        {
            this.treeView = treeView;
            this.isExpanded = true;
        }

        public TreeNodeEx()
        {
            InitializeComponent();
            this.nodes = new TreeNodeExCollection(this);
            // Clicks and hover on the picture and the caption count as on the row.
            foreach (Control part in new Control[] { this, this.pictureBox1, this.label1 })
            {
                part.MouseClick += new MouseEventHandler(Part_MouseClick);
                part.MouseDoubleClick += new MouseEventHandler(Part_MouseDoubleClick);
                part.MouseEnter += new EventHandler(Part_MouseEnter);
                part.MouseLeave += new EventHandler(Part_MouseLeave);
            }
            // On top of the hover handling for the whole row, the picture alone also raises the
            // tree's photo enter and leave events.
            this.pictureBox1.MouseEnter += new EventHandler(pictureBox1_MouseEnter);
            this.pictureBox1.MouseLeave += new EventHandler(pictureBox1_MouseLeave);
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region 组件设计器生成的代码
        private void InitializeComponent()
        {
            this.pictureBox1 = new System.Windows.Forms.PictureBox();
            this.label1 = new System.Windows.Forms.Label();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).BeginInit();
            this.SuspendLayout();
            // 
            // pictureBox1
            // 
            this.pictureBox1.BackColor = System.Drawing.Color.Transparent;
            this.pictureBox1.Location = new System.Drawing.Point(0, 0);
            this.pictureBox1.Name = "pictureBox1";
            this.pictureBox1.Size = new System.Drawing.Size(14, 14);
            this.pictureBox1.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
            this.pictureBox1.TabIndex = 0;
            this.pictureBox1.TabStop = false;
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.BackColor = System.Drawing.Color.Transparent;
            this.label1.Location = new System.Drawing.Point(16, 1);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(0, 12);
            this.label1.TabIndex = 1;
            // 
            // TreeNodeEx
            // 
            this.BackColor = System.Drawing.Color.White;
            this.Controls.Add(this.label1);
            this.Controls.Add(this.pictureBox1);
            this.Name = "TreeNodeEx";
            this.Size = new System.Drawing.Size(250, 14);
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
        #endregion

        #region 公共属性
        /// <summary>
        /// 节点文本
        /// </summary>
        public override string Text
        {
            get { return this.label1.Text; }
            set { this.label1.Text = value; }
        }

        /// <summary>
        /// 子节点集合
        /// </summary>
        public TreeNodeExCollection Nodes
        {
            get { return this.nodes; }
        }

        /// <summary>
        /// 父节点，顶层节点的父节点是树的隐藏根节点
        /// </summary>
        public TreeNodeEx ParentNode
        {
            get { return this.parentNode; }
        }

        /// <summary>
        /// 所在的树，不在树中时为 null
        /// </summary>
        internal TreeViewEx TreeView
        {
            // Recursion stops at the first node without a parent. The root answers with its stored
            // tree; a detached subtree's top node has neither a parent nor a tree, so it answers
            // null.
            get { return this.parentNode == null ? this.treeView : this.parentNode.TreeView; }
        }

        /// <summary>
        /// 层级，顶层节点为 0
        /// </summary>
        public int Level
        {
            // The hidden root is -1, so top-level nodes are 0 and a grandchild of a top-level node
            // is 2. A detached node also reports -1.
            get { return this.parentNode == null ? -1 : this.parentNode.Level + 1; }
        }

        /// <summary>
        /// 在父节点中的位置
        /// </summary>
        public int Index
        {
            // A linear search of the parent's Child list; -1 when detached.
            get { return this.parentNode == null ? -1 : this.parentNode.Child.IndexOf(this); }
        }

        /// <summary>
        /// 是否展开
        /// </summary>
        public bool IsExpanded
        {
            get { return this.isExpanded; }
        }

        /// <summary>
        /// 作为子树的一部分加入树中时为 true，树此时不重新排列
        /// </summary>
        public bool IsRelationAdd
        {
            get { return this.isRelationAdd; }
        }

        /// <summary>
        /// 作为子树的一部分从树中移除时为 true，树此时不重新排列
        /// </summary>
        public bool IsRelationDelete
        {
            get { return this.isRelationDelete; }
        }
        #endregion

        #region 节点操作
        /// <summary>
        /// 添加子节点；树的 Sorted 为 true 且设置了 TreeExSort 时按其顺序插入
        /// </summary>
        /// <returns>节点的位置</returns>
        public int Add(TreeNodeEx node)
        {
            // Appends by default. Sorting applies only while the node is attached to a tree.
            int index = this.Child.Count;
            TreeViewEx tree = this.TreeView;
            if (tree != null && tree.Sorted && tree.TreeExSort != null)
            {
                index = 0;
                // Stops at the first child that compares greater than node, so nodes with equal
                // keys keep their insertion order. For example, with children A and C and a new
                // node B: A <= B moves index to 1, then C > B stops there, so B goes in at 1.
                while (index < this.Child.Count && tree.TreeExSort.Compare(this.Child[index], node) <= 0)
                {
                    index++;
                }
            }
            this.Insert(index, node);
            return index;
        }

        /// <summary>
        /// 在指定位置插入子节点，节点的子树随之加入树中
        /// </summary>
        public void Insert(int index, TreeNodeEx node)
        {
            // The parent link and the Child list are updated even without a tree. That lets a
            // whole subtree be built first and then attached with one Insert.
            node.parentNode = this;
            this.Child.Insert(index, node);
            TreeViewEx tree = this.TreeView;
            if (tree == null)
            {
                return;
            }
            // Descendants enter depth first. Each one is visible only if all of its ancestors are
            // expanded.
            List<TreeNodeEx> descendants = new List<TreeNodeEx>();
            node.CollectDescendants(descendants);
            foreach (TreeNodeEx tn in descendants)
            {
                tn.isRelationAdd = true;
                tn.Visible = tn.IsShown;
                tree.Controls.Add(tn);
                tn.isRelationAdd = false;
            }
            // The node itself goes in last and alone makes the tree lay out, when it is shown.
            node.Visible = node.IsShown;
            tree.Controls.Add(node);
            // A tree that is not shown yet reports every row hidden, so it is laid out here.
            if (node.IsShown && !tree.Visible)
            {
                tree.LoadControl();
            }
        }

        /// <summary>
        /// 移除所有子节点
        /// </summary>
        public void Clear()
        {
            // The tree is fetched once and reused for removing the descendants and for the single
            // LoadControl at the end, so rows are laid out once rather than once per removed
            // descendant.
            TreeViewEx tree = this.TreeView;
            if (tree != null)
            {
                this.RemoveDescendants(tree);
            }
            foreach (TreeNodeEx tn in this.Child)
            {
                tn.parentNode = null;
            }
            this.Child.Clear();
            if (tree != null)
            {
                tree.LoadControl();
            }
        }

        /// <summary>
        /// 从父节点中移除本节点，其子树随之离开树
        /// </summary>
        public void Remove()
        {
            if (this.parentNode == null)
            {
                return;
            }
            // Read before parentNode is cleared. TreeView walks parentNode, so it would return
            // null afterwards and the rows would stay in the tree's Controls.
            TreeViewEx tree = this.TreeView;
            this.parentNode.Child.Remove(this);
            this.parentNode = null;
            if (tree != null)
            {
                this.RemoveDescendants(tree);
                // The node itself leaves last and alone makes the tree lay out, when it was shown.
                tree.Controls.Remove(this);
            }
        }

        /// <summary>
        /// 展开节点
        /// </summary>
        public void Expand()
        {
            // Already expanded: no events are raised and no layout happens.
            if (this.isExpanded)
            {
                return;
            }
            TreeViewEx tree = this.TreeView;
            if (tree != null)
            {
                // Cancel starts false. A BeforeExpand handler that sets it to true stops the
                // expansion before any state changes.
                TreeExCancelEventArgs e = new TreeExCancelEventArgs(this, false);
                tree.NodeOnBeforeExpand(e);
                if (e.Cancel)
                {
                    return;
                }
            }
            this.isExpanded = true;
            if (tree != null)
            {
                tree.LoadControl();
                // Raised only after the layout has run.
                tree.NodeOnAfterExpand(new TreeExEventArgs(this));
            }
        }

        /// <summary>
        /// 折叠节点，隐藏其所有子孙节点
        /// </summary>
        public void Collapse()
        {
            if (!this.isExpanded)
            {
                return;
            }
            TreeViewEx tree = this.TreeView;
            if (tree != null)
            {
                TreeExCancelEventArgs e = new TreeExCancelEventArgs(this, false);
                tree.NodeOnBeforeCollapse(e);
                if (e.Cancel)
                {
                    return;
                }
            }
            this.isExpanded = false;
            // Hides all descendants, not only the children, because a grandchild under an expanded
            // child must disappear too. The descendants' own isExpanded flags are left unchanged.
            List<TreeNodeEx> descendants = new List<TreeNodeEx>();
            this.CollectDescendants(descendants);
            foreach (TreeNodeEx tn in descendants)
            {
                tn.Visible = false;
            }
            if (tree != null)
            {
                tree.LoadControl();
                tree.NodeOnAfterCollapse(new TreeExEventArgs(this));
            }
        }

        /// <summary>
        /// 展开本节点及所有子孙节点
        /// </summary>
        public void ExpandAll()
        {
            // Pre-order over every depth. Each Expand raises its own events, and a cancelled
            // Expand on this node does not stop the recursion into its children.
            this.Expand();
            foreach (TreeNodeEx tn in this.Child)
            {
                tn.ExpandAll();
            }
        }

        /// <summary>
        /// 按树的 ImageList 显示图片：选中时用 SelectedImageIndex，否则用 ImageIndex
        /// </summary>
        public void SetImage()
        {
            Image image = null;
            TreeViewEx tree = this.TreeView;
            if (tree != null && tree.ImageList != null)
            {
                // An out-of-range index, a missing ImageList or a missing tree leaves image null,
                // which clears the picture. For example, with two images and SelectedImageIndex 1,
                // the selected row shows the second image.
                int index = this == tree.SelectedNode ? tree.SelectedImageIndex : tree.ImageIndex;
                if (index >= 0 && index < tree.ImageList.Images.Count)
                {
                    image = tree.ImageList.Images[index];
                }
            }
            if (this.pictureBox1.Image != null)
            {
                this.pictureBox1.Image.Dispose();
            }
            this.pictureBox1.Image = image;
        }
        #endregion

        /// <summary>
        /// True when every ancestor up to the root is expanded.
        /// </summary>
        private bool IsShown
        {
            get
            {
                // Starts at the parent, so a node's own isExpanded does not affect whether it is
                // shown. Top-level rows are shown while the root stays expanded, and a detached
                // node skips the loop and returns true.
                for (TreeNodeEx tn = this.parentNode; tn != null; tn = tn.parentNode)
                {
                    if (!tn.isExpanded)
                    {
                        return false;
                    }
                }
                return true;
            }
        }

        /// <summary>
        /// Takes every descendant off the tree without a layout for each.
        /// </summary>
        private void RemoveDescendants(TreeViewEx tree)
        {
            List<TreeNodeEx> descendants = new List<TreeNodeEx>();
            this.CollectDescendants(descendants);
            foreach (TreeNodeEx tn in descendants)
            {
                tn.isRelationDelete = true;
                tree.Controls.Remove(tn);
                tn.isRelationDelete = false;
            }
        }

        /// <summary>
        /// Adds every descendant, depth first.
        /// </summary>
        private void CollectDescendants(List<TreeNodeEx> list)
        {
            // Pre-order: each child comes before its own descendants, then the next child. For a
            // node with children A and B, where A has a child A1, the list is A, A1, B.
            foreach (TreeNodeEx tn in this.Child)
            {
                list.Add(tn);
                tn.CollectDescendants(list);
            }
        }

        protected override void OnParentChanged(EventArgs e)
        {
            // Unhooks from the previous host first, so a row moved between controls keeps at most
            // one SizeChanged handler. Removing with a new delegate works because delegates with
            // the same target and method compare equal.
            if (this.host != null)
            {
                this.host.SizeChanged -= new EventHandler(host_SizeChanged);
            }
            // Recorded for any parent, including null, but the handler is attached only when the
            // parent is a TreeViewEx.
            this.host = this.Parent;
            TreeViewEx tree = this.Parent as TreeViewEx;
            if (tree != null)
            {
                this.host.SizeChanged += new EventHandler(host_SizeChanged);
                // The row's width follows the tree and its height is ItemHeight, so an ItemHeight
                // of 20 gives 20-pixel rows. The image is then picked from the tree's ImageList.
                this.Size = new Size(tree.Width, tree.ItemHeight);
                this.SetImage();
                this.PerformLayout();
            }
            base.OnParentChanged(e);
        }

        /// <summary>
        /// Keeps every row, at any depth, as wide as the tree.
        /// </summary>
        private void host_SizeChanged(object sender, EventArgs e)
        {
            this.Width = this.host.Width;
        }

        /// <summary>
        /// The picture and the caption are indented by Level times the tree's Indent.
        /// </summary>
        protected override void OnLayout(LayoutEventArgs e)
        {
            TreeViewEx tree = this.TreeView;
            // Level is clamped to 0 for the root and for detached rows. For example, with an
            // Indent of 16, Level 2 and Height 20, the picture is a 20x20 square at x = 32 and the
            // caption starts at x = 54.
            int x = tree == null ? 0 : Math.Max(this.Level, 0) * tree.Indent;
            this.pictureBox1.SetBounds(x, 0, this.Height, this.Height);
            // Centres the caption vertically: with a row height of 20 and a caption height of 12,
            // y = 4.
            this.label1.Location = new Point(x + this.Height + 2, (this.Height - this.label1.Height) / 2);
            base.OnLayout(e);
        }

        #region 鼠标事件
        private void Part_MouseClick(object sender, MouseEventArgs e)
        {
            TreeViewEx tree = this.TreeView;
            if (tree != null)
            {
                // e.X and e.Y are relative to whichever part was clicked, not to the row.
                tree.NodeOnNodeMouseClick(new TreeNodeExMouseClickEventArgs(this, e.Button, e.Clicks, e.X, e.Y));
            }
        }

        /// <summary>
        /// As in TreeView, a double click opens or shuts a node that has children.
        /// </summary>
        private void Part_MouseDoubleClick(object sender, MouseEventArgs e)
        {
            TreeViewEx tree = this.TreeView;
            if (tree == null)
            {
                return;
            }
            // Raised before the toggle, so handlers see the state the node had before the double
            // click. Leaf nodes only raise the event.
            tree.NodeOnNodeMouseDoubleClick(new TreeNodeExMouseClickEventArgs(this, e.Button, e.Clicks, e.X, e.Y));
            if (this.Child.Count > 0)
            {
                if (this.isExpanded)
                {
                    this.Collapse();
                }
                else
                {
                    this.Expand();
                }
            }
        }

        private void Part_MouseEnter(object sender, EventArgs e)
        {
            TreeViewEx tree = this.TreeView;
            if (tree != null)
            {
                tree.HotNode = this;
            }
        }

        private void Part_MouseLeave(object sender, EventArgs e)
        {
            TreeViewEx tree = this.TreeView;
            if (tree != null)
            {
                // Leaving any single part clears HotNode, not only leaving the whole row.
                tree.HotNode = null;
            }
        }

        private void pictureBox1_MouseEnter(object sender, EventArgs e)
        {
            TreeViewEx tree = this.TreeView;
            if (tree != null)
            {
                tree.NodeOnNodePhotoMouseEnter(new TreeExEventArgs(this));
            }
        }

        private void pictureBox1_MouseLeave(object sender, EventArgs e)
        {
            TreeViewEx tree = this.TreeView;
            if (tree != null)
            {
                tree.NodeOnNodePhotoMouseLeave(new TreeExEventArgs(this));
            }
        }
        #endregion
    }
}
