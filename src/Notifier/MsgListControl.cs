/*
 * Keeps a list of message rows inside a form and sizes and places that form so it sits in the
 * bottom-right corner of the primary screen's working area. Adding a row grows the form by the
 * row's height, and removing one shrinks it by the same amount. Each add or single remove raises
 * OnMsgItemCountChanged with the number of rows left. Clicking a row removes it, and the form
 * closes once no rows remain. The control must already be on a form before rows are added or
 * removed, because both steps resize that form through FindForm.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

namespace AlvaLix.WinFormControl.Notifier
{
    public class MsgListControl : UserControl
    {
        /// <summary>
        /// restCount is the number of rows after the add or remove has happened.
        /// </summary>
        public delegate void MsgItemCountChangeHandler(int restCount);
        public event MsgItemCountChangeHandler OnMsgItemCountChanged;

        [Browsable(true)]
        public Color SelectBackColor { get; set; } = Color.DodgerBlue;

        private List<MsgItemControl> msgItems;
        /// <summary>
        /// Read once in the constructor, so every later placement uses the working area as it was
        /// at that moment.
        /// </summary>
        private Rectangle screenRect = Rectangle.Empty;
        private IContainer components;
        public MsgListControl()
        {
            InitializeComponent();
            SetStyle(ControlStyles.AllPaintingInWmPaint | ControlStyles.OptimizedDoubleBuffer, true);
            AutoScroll = false;
            msgItems = new List<MsgItemControl>();
            screenRect = Screen.PrimaryScreen.WorkingArea;
        }
        /// <summary>
        /// 添加一个消息项
        /// </summary>
        /// <param name="image">图像</param>
        /// <param name="msg">消息</param>
        /// <param name="count">该类型消息数量</param>
        public void AddMsgItem(Image image, string msg, int count)
        {
            var item = new MsgItemControl(image, msg, count);
            item.Dock = DockStyle.Top;
            item.ForeColor = ForeColor;
            item.MouseEnter += item_MouseEnter;
            item.MouseLeave += item_MouseLeave;
            item.ItemClick += item_Click;
            Controls.Add(item);
            msgItems.Add(item);

            if (OnMsgItemCountChanged != null)//消息数变化事件引发
            {
                OnMsgItemCountChanged(msgItems.Count);
            }
            Form parentForm = FindForm();
            // The form grows by exactly the new row's height, so the existing rows keep their
            // size.
            parentForm.Size = new Size(parentForm.Width, parentForm.Height + item.Height);//使所在窗口变长，适应增加的消息数量
            // Pins the window's bottom-right corner to the working area's. For example, a 1920x1040
            // area at (0, 0) and a 300x200 window give (1620, 840).
            parentForm.Location = new Point(screenRect.Right - parentForm.Width, screenRect.Bottom - parentForm.Height);
        }
        private void item_MouseLeave(object sender, EventArgs e)
        {
            var item = sender as MsgItemControl;
            // Transparent lets the list's own background show through again when the pointer
            // leaves.
            item.BackColor = Color.Transparent;
        }
        private void item_MouseEnter(object sender, EventArgs e)
        {
            var item = sender as MsgItemControl;
            item.BackColor = SelectBackColor;
        }
        /// <summary>
        /// msgitem被点击
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void item_Click(object sender, EventArgs e)
        {
            // The removal raises the count event and shrinks the form before the empty check.
            this.RemoveMsgItem(sender as MsgItemControl);
            if (msgItems.Count == 0)
            {
                FindForm().Close();
            }
        }
        /// <summary>
        /// 移除一个消息
        /// </summary>
        /// <param name="item">要移除的消息项</param>
        public void RemoveMsgItem(MsgItemControl item)
        {
            Controls.Remove(item);
            msgItems.Remove(item);
            if (OnMsgItemCountChanged != null)
            {
                OnMsgItemCountChanged(msgItems.Count);
            }
            Form parentForm = FindForm();
            // item.Height is read here, before the row is disposed two lines below.
            parentForm.Size = new Size(parentForm.Width, parentForm.Height - item.Height);
            parentForm.Location = new Point(screenRect.Right - parentForm.Width, screenRect.Bottom - parentForm.Height);
            item.Dispose();
        }
        /// <summary>
        /// 移除所有的消息
        /// </summary>
        public void RemoveAllMsg()
        {
            // Disposing a child control takes it out of Controls, so going backwards keeps the
            // remaining indices valid.
            for (int i = Controls.Count - 1; i >= 0; i--)
            {
                Controls[i].Dispose();
            }
            Controls.Clear();
            msgItems.Clear();
            // This closes the form directly, without shrinking it or raising the count event.
            this.FindForm().Close();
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
            this.SuspendLayout();
            this.AutoScaleDimensions = new SizeF(6F, 12F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.Margin = new Padding(0);
            this.Name = "MsgListControl";
            this.Size = new Size(150, 83);
            this.ResumeLayout(false);
        }
    }
}
