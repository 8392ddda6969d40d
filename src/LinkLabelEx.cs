/*
 * A Label that paints itself as a hyperlink. Mouse enter and leave handlers record whether the
 * pointer is over the control, switch the cursor, and invalidate so that OnPaint repaints. OnPaint
 * replaces the base label painting: it draws the text in ForeColor with an underline while the
 * pointer is over it and ShowUnderline is on. When the control is disabled, it draws the text in
 * gray with no underline.
 */
namespace AlvaLix.WinFormControl
{
    using System;
    using System.Windows.Forms;
    using System.Drawing;
    using System.ComponentModel;

    public class LinkLabelEx : Label
    {
        #region 公共属性
        /// <summary>
        /// Read only in OnPaint, and only while the pointer is over the control; the setter does
        /// not invalidate, so a change shows at the next repaint.
        /// </summary>
        [Description("显示下划线")]
        [Browsable(true)]
        public bool ShowUnderline
        {
            get { return this.showUnderline; }
            set { this.showUnderline = value; }
        } private bool showUnderline = true;
        #endregion

        #region 私有变量
        private System.ComponentModel.IContainer components = null;
        private bool isMouseOn = false;
        #endregion

        #region 构造与析构函数
        public LinkLabelEx()
        {
            this.InitializeComponent();
            this.MouseEnter += new EventHandler(LinkLabelEx_MouseEnter);
            this.MouseLeave += new EventHandler(LinkLabelEx_MouseLeave);
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
        #endregion

        /// <summary>
        /// Called before the mouse handlers are attached; it sets a transparent background and the
        /// fixed link colour that OnPaint uses for both text and underline.
        /// </summary>
        private void InitializeComponent()
        {
            this.SuspendLayout();
            this.BackColor = System.Drawing.Color.Transparent;
            this.ForeColor = System.Drawing.Color.FromArgb(1, 91, 171);
            this.ResumeLayout(false);
        }

        private void LinkLabelEx_MouseLeave(object sender, System.EventArgs e)
        {
            this.isMouseOn = false;
            this.Cursor = System.Windows.Forms.Cursors.Default;
            // Without this repaint, the underline drawn on enter would stay after the pointer
            // leaves.
            this.Invalidate();
        }

        private void LinkLabelEx_MouseEnter(object sender, EventArgs e)
        {
            this.isMouseOn = true;
            this.Cursor = System.Windows.Forms.Cursors.Hand;
            this.Invalidate();
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            // Used only when AutoSize is off: text is left-aligned, centred vertically, and cut
            // with an ellipsis when it is wider than the control.
            TextFormatFlags formatFlags = TextFormatFlags.Left | TextFormatFlags.VerticalCenter | TextFormatFlags.EndEllipsis;
            if (this.Enabled)
            {
                if (this.AutoSize)
                {
                    TextRenderer.DrawText(e.Graphics, this.Text, this.Font, this.ClientRectangle, this.ForeColor);
                }
                else
                {
                    TextRenderer.DrawText(e.Graphics, this.Text, this.Font, this.ClientRectangle, this.ForeColor, formatFlags);
                }

                if (this.isMouseOn && this.showUnderline)
                {
                    using (Pen pen = new Pen(this.ForeColor))
                    {
                        if (this.AutoSize)
                        {
                            // With AutoSize the control fits its text, so the underline runs the
                            // full client width on the bottom pixel row.
                            e.Graphics.DrawLine(pen, new Point(0, this.ClientSize.Height - 1), new Point(this.ClientSize.Width, this.ClientSize.Height - 1));
                        }
                        else
                        {
                            // Measured with the same flags as the drawn text, so the line is only
                            // as long as the text, and lies under the vertically centred text.
                            Size size = TextRenderer.MeasureText(e.Graphics, this.Text, this.Font, this.ClientSize, formatFlags);
                            // For a client height of 30 and text height of 15: (30 - 15) / 2 = 7,
                            // then 7 + 15 - 1 = 21, the last row of the text.
                            int y = (this.ClientSize.Height - size.Height) / 2 + size.Height - 1;
                            e.Graphics.DrawLine(pen, new Point(0, y), new Point(size.Width, y));
                        }
                    }
                }
            }
            else
            {
                // The disabled branch ignores isMouseOn, so the text is gray with no underline
                // even while the pointer is over the control.
                if (this.AutoSize)
                {
                    TextRenderer.DrawText(e.Graphics, this.Text, this.Font, this.ClientRectangle, Color.Gray);
                }
                else
                {
                    TextRenderer.DrawText(e.Graphics, this.Text, this.Font, this.ClientRectangle, Color.Gray, formatFlags);
                }
            }
        }
    }
}
