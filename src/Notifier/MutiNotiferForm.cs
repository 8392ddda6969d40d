/*
 * Displays a notification box in the bottom-right corner of the primary screen that lists incoming
 * messages through a MsgListControl. The constructor builds the controls and then wires the Shown
 * handler, the link label's hover and click handlers, and the list's count event. AddMessage
 * forwards each message to the list, and every count change rewrites the caption.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using AlvaLix.Resource.Properties;

namespace AlvaLix.WinFormControl.Notifier {
    public class MutiNotiferForm : AlvaLix.Skin.BasicFixAlForm {

        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.PictureBox pictureBox1;
        private System.Windows.Forms.Label lbLookAll;
        private MsgListControl msgListControl1;

        protected override void Dispose(bool disposing) {
            if (disposing && (components != null)) {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// The list is anchored on all four sides with zero initial height, so it stretches with
        /// the form; the SetChildIndex calls run in sequence and leave the list topmost.
        /// </summary>
        private void InitializeComponent() {
            this.pictureBox1 = new System.Windows.Forms.PictureBox();
            this.lbLookAll = new System.Windows.Forms.Label();
            this.msgListControl1 = new MsgListControl();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).BeginInit();
            this.SuspendLayout();
            // 
            // pictureBox1
            // 
            this.pictureBox1.BackColor = System.Drawing.Color.Transparent;
            this.pictureBox1.Location = new System.Drawing.Point(10, 10);
            this.pictureBox1.Name = "pictureBox1";
            this.pictureBox1.Size = new System.Drawing.Size(20, 20);
            this.pictureBox1.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
            this.pictureBox1.TabIndex = 43;
            this.pictureBox1.TabStop = false;
            // 
            // lbLookAll
            // 
            this.lbLookAll.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.lbLookAll.AutoSize = true;
            this.lbLookAll.BackColor = System.Drawing.Color.Transparent;
            this.lbLookAll.ForeColor = System.Drawing.Color.DodgerBlue;
            this.lbLookAll.Location = new System.Drawing.Point(163, 58);
            this.lbLookAll.Name = "lbLookAll";
            this.lbLookAll.Size = new System.Drawing.Size(53, 12);
            this.lbLookAll.TabIndex = 45;
            this.lbLookAll.Text = "查看全部";
            // 
            // msgListControl1
            // 
            this.msgListControl1.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                        | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.msgListControl1.BackColor = System.Drawing.Color.Transparent;
            this.msgListControl1.Location = new System.Drawing.Point(14, 47);
            this.msgListControl1.Margin = new System.Windows.Forms.Padding(0);
            this.msgListControl1.Name = "msgListControl1";
            this.msgListControl1.SelectBackColor = System.Drawing.Color.DodgerBlue;
            this.msgListControl1.Size = new System.Drawing.Size(207, 0);
            this.msgListControl1.TabIndex = 46;
            // 
            // MutiNotiferForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(232, 82);
            this.Controls.Add(this.msgListControl1);
            this.Controls.Add(this.lbLookAll);
            this.Controls.Add(this.pictureBox1);
            this.FormSystemBtnSet = AlvaLix.Skin.FormSystemBtn.SystemClose;
            this.Location = new System.Drawing.Point(0, 0);
            this.Name = "MutiNotiferForm";
            this.ShowInTaskbar = false;
            this.Text = "消息盒子";
            this.TitleLocation = new System.Drawing.Point(32, 12);
            this.Controls.SetChildIndex(this.pictureBox1, 0);
            this.Controls.SetChildIndex(this.lbLookAll, 0);
            this.Controls.SetChildIndex(this.msgListControl1, 0);
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private string Title {
            get {
                return "消息盒子";
            }
        }

        public MutiNotiferForm() {
            InitializeComponent();
            this.Shown += new EventHandler(MutiNotiferForm_Shown);
            this.pictureBox1.Image = Resources.message_box;
            this.lbLookAll.MouseEnter += (sender, e) => {
                this.Cursor = Cursors.Hand;
            };
            this.lbLookAll.MouseLeave += (sender, e) => {
                this.Cursor = Cursors.Default;
            };
            this.lbLookAll.Click += new EventHandler(lbLookAll_Click);

            this.msgListControl1.OnMsgItemCountChanged += new MsgListControl.MsgItemCountChangeHandler(msgListControl1_OnMsgItemCountChanged);
        }

        /// <summary>
        /// The caption becomes the Title text followed by the remaining count in parentheses; for
        /// example, 3 gives the Title followed by "(3)".
        /// </summary>
        void msgListControl1_OnMsgItemCountChanged(int restCount) {
            this.Text = string.Format("{0}({1})", this.Title, restCount);
        }


        void lbLookAll_Click(object sender, EventArgs e) {
            this.msgListControl1.RemoveAllMsg();
        }

        /// <summary>
        /// This runs on Shown so the final size is used: with a working area ending at 1920, 1040
        /// and a 232x82 form, the form lands at 1688, 958.
        /// </summary>
        void MutiNotiferForm_Shown(object sender, EventArgs e) {
            this.Location = new System.Drawing.Point(Screen.PrimaryScreen.WorkingArea.Right - this.Width, Screen.PrimaryScreen.WorkingArea.Bottom - this.Height);
        }

        public void AddMessage(Image img, string msg, int count) {
            this.msgListControl1.AddMsgItem(img, msg, count);
        }
    }
}
