/*
 * Builds one window that places each control of the library at fixed coordinates, fills the list,
 * dropdown, tree and grid with sample data, and runs that window as the application's message
 * loop. The static form field is assigned at the start of Main, before any call to Add, because
 * Add places every control into it. Each hooked event writes one console line naming the event
 * and, where the handler reads one, the current value or node text. The notifier button builds and
 * shows a new notifier on every click.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using AlvaLix.Common.Textbox;
using AlvaLix.Resource.Properties;
using AlvaLix.WinFormControl;
using AlvaLix.WinFormControl.DataGridview;
using AlvaLix.WinFormControl.Notifier;
using AlvaLix.WinFormControl.PopupControl;

namespace AlvaLix.Example
{
    /// <summary>
    /// One form holding each control of the library; every hooked event prints one line.
    /// </summary>
    static class Program
    {
        /// <summary>
        /// Assigned once at the start of Main. Add dereferences it, so calling Add before that
        /// assignment would throw a NullReferenceException.
        /// </summary>
        static Form form;

        /// <summary>
        /// Returns the same instance typed as T, so a caller can create, place and keep a control
        /// in one expression. For example, Add(new NumberTextBox { Width = 100 }, 175, 15) puts the
        /// box at 175,15 in the form's client area and hands it back.
        /// </summary>
        static T Add<T>(T control, int x, int y) where T : Control
        {
            control.Location = new Point(x, y);
            form.Controls.Add(control);
            return control;
        }

        /// <summary>
        /// WinForms needs a single-threaded apartment on the UI thread.
        /// </summary>
        [STAThread]
        static void Main()
        {
            Application.EnableVisualStyles();
            form = new Form { Text = "AlvaLix.WinFormControl", ClientSize = new Size(800, 560) };

            ButtonExt buttonExt = Add(new ButtonExt { TextVisible = true }, 10, 10);
            buttonExt.Texts = "确定";
            buttonExt.ButtonClick += (s, e) => Console.WriteLine("ButtonClick");
            Add(new PictureButton { Image = Resources.message_box, Size = new Size(40, 34) }, 125, 10);
            Add(new NumberTextBox { Width = 100 }, 175, 15);
            Add(new TelNumUserControl { Text = "010-12345678" }, 285, 15);
            AdjHeightTextBox adjHeightTextBox = Add(new AdjHeightTextBox { Width = 120 }, 545, 10);
            adjHeightTextBox.Size_AdjustableHeight = 34;
            Add(new LinkLabelEx { Text = "链接 LinkLabelEx", AutoSize = true }, 675, 18);

            ListBoxEx listBox = Add(new ListBoxEx { Size = new Size(150, 200) }, 10, 60);
            // Adds one list entry per emotion item, in the order FileItems yields them. Each entry
            // shows the item's key, such as "/:EK000:".
            foreach (EmotionFileItem item in EmotionFileManager.FileItems)
            {
                listBox.Items.Add(item.Key);
            }
            MutilColorLabel label = Add(new MutilColorLabel { Width = 200, HighString = "高亮" }, 170, 60);
            label.Text = "点击高亮的词语触发事件，高亮的词语可以换行显示。";
            label.HighStringClick += (s, e) => Console.WriteLine("HighStringClick");
            HScrollBarEx hScroll = Add(new HScrollBarEx { Width = 200, Maxinum = 100, LargeChange = 10 }, 170, 140);
            // The handler reads hScroll.Value when the event fires rather than taking it from the
            // event arguments.
            hScroll.ValueChange += (s, e) => Console.WriteLine("ValueChange H " + hScroll.Value);
            VScrollBarEx vScroll = Add(new VScrollBarEx { Height = 200, Maxinum = 100, LargeChange = 10 }, 380, 60);
            vScroll.ValueChange += (s, e) => Console.WriteLine("ValueChange V " + vScroll.Value);
            ObjectItemDropdownPanel dropdown = Add(new ObjectItemDropdownPanel { Size = new Size(150, 150) }, 410, 60);
            // Ten strings, each made from the same fixed prefix followed by a number from 1 to 10.
            List<object> items = new List<object>();
            for (int i = 1; i <= 10; i++)
            {
                items.Add("选项" + i);
            }
            dropdown.Items = items;
            // The handler casts the sender to ComboBoxItem. A ValueChange-style event raised with
            // any other sender here would throw an InvalidCastException.
            dropdown.ItemClicked += (s, e) => Console.WriteLine("ItemClicked " + ((ComboBoxItem)s).Texts);

            TreeViewEx tree = Add(new TreeViewEx { Size = new Size(220, 200), ItemHeight = 20 }, 570, 60);
            // Index 0 and index 1 of this list are what TreeNodeEx.SetImage picks from. The
            // selected row gets SelectedImageIndex, so it shows the second image, and every other
            // row uses the tree's ImageIndex.
            tree.ImageList = new ImageList();
            tree.ImageList.Images.Add(Resources.VScroll_Middle);
            tree.ImageList.Images.Add(Resources.message_box);
            tree.SelectedImageIndex = 1;
            // Builds a three-level shape: node1 holds child1, which holds one grandchild, and
            // node1 also holds a second child. A second top-level node sits beside node1. The
            // subtree is complete before it is handed to the tree.
            TreeNodeEx node1 = new TreeNodeEx { Text = "节点1" };
            TreeNodeEx child1 = new TreeNodeEx { Text = "子节点1-1" };
            child1.Nodes.Add(new TreeNodeEx { Text = "孙节点1-1-1" });
            node1.Nodes.AddRange(new TreeNodeEx[] { child1, new TreeNodeEx { Text = "子节点1-2" } });
            tree.Nodes.AddRange(new TreeNodeEx[] { node1, new TreeNodeEx { Text = "节点2" } });
            // The handlers are hooked after this call, so this initial expansion prints nothing.
            tree.ExpandAll();
            tree.AfterSelect += (s, e) => Console.WriteLine("AfterSelect " + e.Node.Text);
            tree.AfterExpand += (s, e) => Console.WriteLine("AfterExpand " + e.Node.Text);
            tree.AfterCollapse += (s, e) => Console.WriteLine("AfterCollapse " + e.Node.Text);
            tree.NodeMouseDoubleClick += (s, e) => Console.WriteLine("NodeMouseDoubleClick " + e.Node.Text);

            // Turning off user-added rows removes the blank new row, so the grid shows exactly the
            // four rows added below.
            DataGridView grid = Add(new DataGridView { Size = new Size(400, 160), AllowUserToAddRows = false }, 10, 280);
            DatagridViewCheckBoxHeaderCell headerCell = new DatagridViewCheckBoxHeaderCell();
            // The handler receives the header check box's value directly, not a sender and event
            // arguments.
            headerCell.CheckBoxClicked += (value) => Console.WriteLine("CheckBoxClicked " + value);
            grid.Columns.Add(new DataGridViewCheckBoxColumn { HeaderCell = headerCell, Width = 60 });
            grid.Columns.Add("name", "名称");
            for (int i = 1; i <= 4; i++)
            {
                // Values follow column order: false fills the check box column, and the text fills
                // the name column.
                grid.Rows.Add(false, "行" + i);
            }

            Button notify = Add(new Button { Text = "消息盒子", Size = new Size(100, 30) }, 430, 280);
            notify.Click += (s, e) =>
            {
                MutiNotiferForm notifier = new MutiNotiferForm();
                notifier.AddMessage(Resources.message_box, "新消息", 1);
                notifier.AddMessage(Resources.message_box, "好友请求", 2);
                notifier.AddMessage(Resources.message_box, "系统通知", 3);
                notifier.Show();
            };

            // Blocks until the form closes; Main then returns.
            Application.Run(form);
        }
    }
}
