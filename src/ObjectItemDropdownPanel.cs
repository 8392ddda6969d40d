/*
 * A dropdown list body. Assigning Items rebuilds a column of ComboBoxItem rows inside an inner
 * panel, one per object, each labelled with its ToString text and stacked ItemHeight pixels apart.
 * Scrolling is enabled only when there are more than DefaultItemCount entries, and rows narrow to
 * leave room for a vertical scrollbar when they would overflow the panel. A click on any row is
 * forwarded through ItemClicked with that row as sender. Because rows read ItemHeight,
 * DefaultItemCount and the panel size when Items is assigned, those must be set before Items.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace AlvaLix.WinFormControl
{
    public class ObjectItemDropdownPanel : UserControl
    {
        private IContainer components;
        private Panel panel1;
        public event MouseEventHandler ItemClicked;
        private readonly Color BORDER_COLOR = Color.FromArgb(72, 121, 184);
        private int itemHeight = 20;
        private int defaultItemCount = 8;
        public int ItemHeight
        {
            get
            {
                return itemHeight;
            }
            set
            {
                this.itemHeight = value;
            }
        }
        public int DefaultItemCount
        {
            get
            {
                return this.defaultItemCount;
            }
            set
            {
                this.defaultItemCount = value;
            }
        }
        List<object> items;
        public List<object> Items
        {
            get
            {
                return this.items;
            }
            set
            {
                this.items = value;
                // The old rows are disposed, which also takes them off the panel.
                for (int i = this.panel1.Controls.Count - 1; i >= 0; i--)
                {
                    this.panel1.Controls[i].Dispose();
                }
                this.panel1.Controls.Clear();
                this.panel1.AutoScroll = true;
                this.panel1.HorizontalScroll.Enabled = false;
                // With the default count of 8, a list of 10 objects turns scrolling on, while a
                // list of 8 or fewer leaves it off however tall the rows are.
                if (this.items != null && this.items.Count > DefaultItemCount)
                {
                    this.panel1.AutoScroll = true;
                }
                else
                {
                    this.panel1.AutoScroll = false;
                }
                if (this.items != null)
                {
                    bool containsScroll = false;
                    // Example: with rows 20 pixels high and the panel at its designer height of
                    // 146, ten items need 200 pixels, so each row becomes 146 - 17 = 129 pixels
                    // wide.
                    if (this.panel1.AutoScroll && this.panel1.Height < this.ItemHeight * this.items.Count)
                    {
                        containsScroll = true;
                    }
                    for (int i = 0; i < this.items.Count; i++)
                    {


                        ComboBoxItem comboBoxItem = new ComboBoxItem();


                        comboBoxItem.Name = "comboBoxItem_" + i;
                        comboBoxItem.Texts = this.Items[i].ToString();
                        comboBoxItem.Left = 0;
                        // Rows are laid out by index rather than docked, so changing ItemHeight
                        // later does not move rows that already exist.
                        comboBoxItem.Top = this.ItemHeight * i;
                        comboBoxItem.Height = this.ItemHeight;
                        if (containsScroll)
                        {
                            comboBoxItem.Width = this.panel1.Width - 17;

                        }
                        else
                        {
                            comboBoxItem.Width = this.panel1.Width;
                        }

                        comboBoxItem.MouseClick += new MouseEventHandler(item_MouseClick);
                        this.panel1.Controls.Add(comboBoxItem);
                    }
                }
                else
                {
                    // A null list leaves the panel empty and collapses the control to a 5-pixel
                    // strip.
                    this.Height = 5;
                }
            }
        }
        public ObjectItemDropdownPanel()
        {
            InitializeComponent();
        }
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
        private void InitializeComponent()
        {
            this.panel1 = new Panel();
            this.SuspendLayout();
            this.panel1.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            this.panel1.BackColor = Color.Transparent;
            this.panel1.Location = new Point(2, 2);
            this.panel1.Name = "panel1";
            this.panel1.Size = new Size(146, 146);
            this.panel1.TabIndex = 0;
            this.AutoScaleDimensions = new SizeF(6F, 12F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.Controls.Add(this.panel1);
            this.Name = "ObjectItemDropdownPanel";
            this.ResumeLayout(false);
        }
        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            using (Pen pen = new Pen(BORDER_COLOR, 1.5f))
            {
                // Drawing to Width - 1 and Height - 1 keeps the right and bottom edges inside the
                // client area, and the inner panel's 2-pixel inset keeps this border from being
                // covered.
                e.Graphics.DrawRectangle(pen, 0, 0, this.Width - 1, Height - 1);  //绘制外侧边框
            }
        }
        void item_MouseClick(object sender, MouseEventArgs e)
        {
            // The check skips the call when no handler is attached, since the event is null then.
            if (this.ItemClicked != null)
            {
                this.ItemClicked(sender, e);
            }

        }
        private enum MoveDirection
        {
            Up,
            Down,
        }
    }
}
