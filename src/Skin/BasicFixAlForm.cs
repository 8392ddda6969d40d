/*
 * A borderless form that draws its own title and keeps a close label pinned to its top-right
 * corner. OnPaint draws Text at TitleLocation with the form's Font and ForeColor. Because of that,
 * setting TitleLocation and changing Text both invalidate the form. OnLayout recomputes the
 * label's position on every layout pass, so the label follows resizes. FormSystemBtnSet only
 * toggles the label's visibility, and clicking the label closes the form.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace AlvaLix.Skin
{
    /// <summary>
    /// 无边框的固定皮肤窗体：在 TitleLocation 处自己绘制标题 Text，
    /// 并按 FormSystemBtnSet 在右上角显示系统按钮。
    /// </summary>
    public class BasicFixAlForm : Form
    {
        private System.ComponentModel.IContainer components = null;
        private Label btnClose;

        private Point titleLocation = new Point(0, 0);
        /// <summary>
        /// 标题文本的绘制位置
        /// </summary>
        public Point TitleLocation
        {
            get { return this.titleLocation; }
            set
            {
                this.titleLocation = value;
                this.Invalidate();
            }
        }

        private FormSystemBtn formSystemBtnSet = FormSystemBtn.SystemClose;
        /// <summary>
        /// 标题栏上显示的系统按钮
        /// </summary>
        public FormSystemBtn FormSystemBtnSet
        {
            get { return this.formSystemBtnSet; }
            set
            {
                this.formSystemBtnSet = value;
                // Any value other than SystemClose hides the close label.
                this.btnClose.Visible = value == FormSystemBtn.SystemClose;
            }
        }

        public BasicFixAlForm()
        {
            InitializeComponent();
            this.btnClose.Click += new EventHandler(btnClose_Click);
        }

        private void btnClose_Click(object sender, EventArgs e)
        {
            this.Close();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.btnClose = new System.Windows.Forms.Label();
            this.SuspendLayout();
            // 
            // btnClose
            // 
            this.btnClose.BackColor = System.Drawing.Color.Transparent;
            this.btnClose.Cursor = System.Windows.Forms.Cursors.Hand;
            this.btnClose.Location = new System.Drawing.Point(276, 4);
            this.btnClose.Name = "btnClose";
            this.btnClose.Size = new System.Drawing.Size(20, 20);
            this.btnClose.TabIndex = 0;
            this.btnClose.Text = "×";
            this.btnClose.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // BasicFixAlForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(300, 200);
            this.Controls.Add(this.btnClose);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.Name = "BasicFixAlForm";
            this.StartPosition = System.Windows.Forms.FormStartPosition.Manual;
            this.ResumeLayout(false);
        }

        /// <summary>
        /// With the default 300-wide client area and the 20-wide label, x = 300 - 20 - 4 = 276,
        /// which matches the designer location.
        /// </summary>
        protected override void OnLayout(LayoutEventArgs e)
        {
            // 关闭按钮总在右上角
            this.btnClose.Location = new Point(this.ClientSize.Width - this.btnClose.Width - 4, 4);
            base.OnLayout(e);
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            // The title is drawn after the base painting, so it sits on top of the background.
            TextRenderer.DrawText(e.Graphics, this.Text, this.Font, this.titleLocation, this.ForeColor);
        }

        protected override void OnTextChanged(EventArgs e)
        {
            base.OnTextChanged(e);
            // 标题由本窗体绘制，文本改变后重绘
            this.Invalidate();
        }
    }
}
