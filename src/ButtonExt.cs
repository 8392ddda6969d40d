/*
 * Builds a clickable button from a UserControl whose background image switches between a leave
 * image and an enter image as the mouse crosses it, with a label for text that starts hidden.
 * Clicks on the control or on its label, and PerformClick, all go through label1_Click, which
 * raises ButtonClick. The two images captured at construction are kept apart so Dispose frees them
 * and not images assigned later.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.Drawing.Drawing2D;

namespace AlvaLix.WinFormControl
{
    [DefaultEvent("ButtonClick")]
    public partial class ButtonExt : UserControl
    {
        private Image mouseLeaveImg = Resource.Properties.Resources.buttonBg;
        /// <summary>
        /// 鼠标离开时的按钮图片
        /// </summary>
        public Image MouseLeaveImg
        {
            get { return mouseLeaveImg; }
            set { mouseLeaveImg = value; }
        }

        private Image mouseEnterImg = Resource.Properties.Resources.buttonBg_mouseOn;
        /// <summary>
        /// The two images the button made from the resources: only these are its own to dispose.
        /// </summary>
        private readonly Image[] resourceImages;
        /// <summary>
        /// 鼠标在按钮上方时的按钮图片
        /// </summary>
        public Image MouseEnterImg
        {
            get { return mouseEnterImg; }
            set { mouseEnterImg = value; }
        }

        /// <summary>
        /// Backing delegate for ButtonClick; it is null until a handler is added, which
        /// label1_Click checks before raising it.
        /// </summary>
        private EventHandler buttonClick;
        public event EventHandler ButtonClick
        {
            
            add { buttonClick += value; }
            remove { buttonClick -= value; }
        }


        /// <summary>
        /// 标签上需要显示的文本
        /// </summary>
        public string Texts
        {
            get { return this.label1.Text; }
            set 
            {
          
                label1.Text = value;//修改label1的值,将value赋给label1;
                // Centres the label horizontally using the label's width at this moment and keeps
                // its current Y; for the designer's 88-wide control and 41-wide label, x = (88 -
                // 41) / 2 = 23. A label wider than the control gives a negative x.
                int x = (this.Width - this.label1.Width) / 2;
                this.TextLocation = new Point(x, this.label1.Location.Y);//根据控件宽度计算出新水平坐标,构建一个新Point变量,赋值给TextLocation属性;
            }
        }

        private bool textVisible;
        /// <summary>
        /// 是否显示文本,默认文本不显示
        /// </summary>
        public bool TextVisible
        {
            get { return this.textVisible; }
            set
            {
                // Field and label visibility are set together so the getter reports what is shown.
                this.textVisible = value;
                this.label1.Visible = value;
            }
        }

        private Point location = new Point(0, 0);
        /// <summary>
        /// 标签定位配置,默认(0,0)
        /// </summary>
        public Point TextLocation
        {
            get { return this.location; }
            set
            {
                // The point is stored and applied to label1, so Texts, which sets this property,
                // also moves the label.
                this.location = value;
                this.label1.Location = value;
            }
        }
        public ButtonExt()
        {
            InitializeComponent();
            // Taken right after the field initialisers run and before any property setter can run,
            // so the array holds the images the button created itself.
            this.resourceImages = new Image[] { mouseLeaveImg, mouseEnterImg };
            // Shows the leave image at start, replacing the image the designer loaded.
            this.BackgroundImage = mouseLeaveImg;
            // The label and the control route to the same handler, so a click on the text counts
            // as a button click.
            this.label1.Click += new EventHandler(this.label1_Click);
            this.Click += new EventHandler(this.label1_Click);
        }

        public void PerformClick()
        {
            // Raises Click, which reaches label1_Click through the handler added in the
            // constructor, so ButtonClick fires with this control as sender.
            this.OnClick(EventArgs.Empty);
        }

        private void label1_Click(object sender, EventArgs e)
        {
            if (this.buttonClick != null)
            {
                // Passes the original sender, which is the label or the button depending on where
                // the click landed.
                this.buttonClick(sender, e);
            }
        }

        //鼠标放在按钮上方方式时发生的时间
        protected override void OnMouseEnter(EventArgs e)
        {
            // A null image leaves the current background as it is rather than clearing it.
            if (mouseEnterImg != null)
            {
                this.BackgroundImage = mouseEnterImg;
            }
            base.OnMouseEnter(e);
        }

        protected override void OnMouseLeave(EventArgs e)
        {
            if (mouseLeaveImg != null)
            {
                this.BackgroundImage = mouseLeaveImg;
            }
            base.OnMouseLeave(e);
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            // Only the button's own resource images are disposed, and only on Dispose(); images a
            // caller assigned stay the caller's.
            if (disposing)
            {
                foreach (Image image in this.resourceImages)
                {
                    image.Dispose();
                }
            }
            base.Dispose(disposing);
        }
    }
}
