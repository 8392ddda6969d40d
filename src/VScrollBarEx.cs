/*
 * Draws a skinned vertical scroll bar from three images and two colors and keeps an integer value
 * between Mininum and Maxinum. The thumb's pixel top, moThumbTop, is the shared state. The Value
 * setter maps a value to pixels. Arrow presses, dragging and the wheel move the pixels first and
 * map them back to the value. Each path recomputes the same thumb height from LargeChange, Maxinum
 * and the track height. A drag needs a press on the thumb before MouseMove acts, MouseUp ends it,
 * and every change ends with Invalidate because OnPaint draws from moThumbTop.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Linq;
using System.Windows.Forms;
using Microsoft.Win32;

using AlvaLix.WinFormControl;
using AlvaLix.EnumUtility;
using AlvaLix.Resource.Properties;

namespace AlvaLix.WinFormControl
{
    /// <summary>
    /// Double-clicking the control in the designer wires a handler for ValueChange rather than
    /// Scroll.
    /// </summary>
    [DefaultEvent("ValueChange")]
    public class VScrollBarEx : UserControl
    {
        private System.ComponentModel.IContainer components;

        /// <summary>
        /// Top of the thumb in pixels, counted from the bottom edge of the up arrow; it runs from 0
        /// to the track height minus the thumb height, and OnPaint draws the thumb there.
        /// </summary>
        protected int moThumbTop;
        /// <summary>
        /// Set on the first mouse move after a press that landed on the thumb; while set, each move
        /// drags the thumb and raises both events.
        /// </summary>
        private bool moThumbDragging;
        /// <summary>
        /// True from a press inside the thumb until the next mouse release; a press on an arrow or
        /// the channel leaves it false.
        /// </summary>
        private bool _MouseDown;
        /// <summary>
        /// Pixels between the thumb's top and the point where it was grabbed, so the thumb keeps
        /// its place under the cursor while dragging.
        /// </summary>
        private int nClickPoint;

        #region 背景图片
        /// <summary>
        /// Its height marks where the track begins, and its width sets the control's width in the
        /// constructor and under AutoSize.
        /// </summary>
        private Image upArrowImage = Resources.VScroll_Up;
        /// <summary>
        /// 上部按钮图片
        /// </summary>
        [Browsable(true), DefaultValue(false), Category("Skin"), Description("向上按钮图片"), EditorBrowsable(EditorBrowsableState.Always)]
        public Image UpArrowImage
        {
            get
            {
                return upArrowImage;
            }
            // A new image takes effect at the next paint or mouse press; neither the width nor the
            // thumb position is recomputed here.
            set
            {
                upArrowImage = value;
            }
        }

        /// <summary>
        /// Its height is taken off the bottom of the track; OnPaint draws it at Height minus this
        /// height.
        /// </summary>
        private Image downArrowImage = Resources.VScroll_Down;
        /// <summary>
        /// 下部按钮图片
        /// </summary>
        [Browsable(true), DefaultValue(false), Category("Skin"), Description("向下按钮图片"), EditorBrowsable(EditorBrowsableState.Always)]
        public Image DownArrowImage
        {
            get
            {
                return downArrowImage;
            }
            set
            {
                downArrowImage = value;
            }
        }



        /// <summary>
        /// Drawn in three slices: a 5 px top cap, a stretched middle whose source is the image
        /// height minus 10 px, and a 5 px bottom cap.
        /// </summary>
        private Image thumbImage = Resources.VScroll_Middle;
        /// <summary>
        /// The three images the bar made from the resources: only these are its own to dispose.
        /// </summary>
        private readonly Image[] resourceImages;
        /// <summary>
        /// 滑块图片
        /// </summary>
        [Browsable(true), DefaultValue(false), Category("Skin"), Description("滑块图片"), EditorBrowsable(EditorBrowsableState.Always)]
        public Image ThumbImage
        {
            get
            {
                return thumbImage;
            }
            set
            {
                thumbImage = value;
            }
        }

        /// <summary>
        /// Drawn as a one-pixel line down the left and right edges of the track.
        /// </summary>
        private Color borderColor = Color.FromArgb(220, 230, 240);
        /// <summary>
        /// 边框颜色
        /// </summary>
        [Browsable(true), DefaultValue(false), Category("Skin"), Description("边框颜色"), EditorBrowsable(EditorBrowsableState.Always)]
        public Color BorderColor
        {
            get
            {
                return borderColor;
            }
            // Like the other skin setters, this stores the color without calling Invalidate, so it
            // shows at the next paint.
            set
            {
                borderColor = value;
            }
        }

        /// <summary>
        /// Fills the track between the two arrows, under the thumb.
        /// </summary>
        private Color channelColor = Color.FromArgb(235, 243, 246);
        /// <summary>
        /// 中间区域背景颜色
        /// </summary>
        [Browsable(true), DefaultValue(false), Category("Skin"), Description("中间区域背景颜色"), EditorBrowsable(EditorBrowsableState.Always)]
        public Color ChannelColor
        {
            get
            {
                return channelColor;
            }
            set
            {
                channelColor = value;
            }
        }

        #endregion
        #region Properties

        private int minimum;
        /// <summary>
        /// 最小值
        /// </summary>
        [Browsable(true), DefaultValue(false), Category("Behavior"), Description("最小值"), EditorBrowsable(EditorBrowsableState.Always)]
        public int Mininum
        {
            get
            {
                return minimum;
            }
            set
            {
                // Assigning the stored value back through Value moves the thumb for the new range;
                // because the value is unchanged, ValueChange is not raised.
                minimum = value;
                this.Value = this.value;
            }
        }

        /// <summary>
        /// Also the divisor for the thumb height, which is LargeChange / Maxinum of the track
        /// height.
        /// </summary>
        private int maximum = 100;
        /// <summary>
        /// 最大值
        /// </summary>
        [Browsable(true), DefaultValue(false), Category("Behavior"), Description("最大值"), EditorBrowsable(EditorBrowsableState.Always)]
        public int Maxinum
        {
            get
            {
                return maximum;
            }
            set
            {
                maximum = value;
                this.Value = this.value;
            }
        }

        /// <summary>
        /// Sets the thumb's share of the range, so the lowest thumb top maps to Maxinum minus
        /// LargeChange; the wheel also moves the thumb this many pixels per event.
        /// </summary>
        private int largeChange = 1;
        /// <summary>
        /// 最大变化值
        /// </summary>
        [Browsable(true), DefaultValue(false), Category("Behavior"), Description("最大变化值"), EditorBrowsable(EditorBrowsableState.Always)]
        public int LargeChange
        {
            get
            {
                return largeChange;
            }
            set
            {
                largeChange = value;
                this.Value = this.value;
            }
        }

        /// <summary>
        /// Pixels the thumb moves for each arrow click; it is added to moThumbTop, not to the
        /// value.
        /// </summary>
        private int smallChange = 1;
        /// <summary>
        /// 最小变化值
        /// </summary>
        [Browsable(true), DefaultValue(false), Category("Behavior"), Description("最小变化值"), EditorBrowsable(EditorBrowsableState.Always)]
        public int SmallChange
        {
            get
            {
                return smallChange;
            }
            set
            {
                smallChange = value;
                // No remapping is needed, since the thumb's size and position do not depend on
                // SmallChange.
                Invalidate();
            }
        }

        /// <summary>
        /// 取得滚动条类型（水平或者垂直）
        /// </summary>
        public ScrollBarType ScrollType
        {
            // Always the vertical type for this class.
            get { return ScrollBarType.VScrollBar; }
        }

        /// <summary>
        /// Stored without clamping; the Value setter maps it to moThumbTop, and the mouse handlers
        /// write it back from moThumbTop.
        /// </summary>
        private int value;
        /// <summary>
        /// 当前滑块位置
        /// </summary>
        [Browsable(true), DefaultValue(false), Category("Behavior"), Description("当前滑块位置"), EditorBrowsable(EditorBrowsableState.Always)]
        public int Value
        {
            get
            {
                return this.value;
            }
            set
            {
                // Compared before storing, so ValueChange fires only for a different value;
                // assigning the same value just repositions and repaints.
                bool changed = this.value != value;
                this.value = value;

                // Thumb height is the LargeChange / Maxinum share of the track, capped at the
                // track and then raised to 14 px. Example: Height 200 with 16 px arrows gives a
                // 168 px track, and LargeChange 10 with Maxinum 100 gives 16.8, cut to 16.
                int nMaxHeight = this.Height - upArrowImage.Height - downArrowImage.Height;
                float fHeight = (float)LargeChange / Maxinum * nMaxHeight;
                int nHeight = (int)fHeight;
                if (nHeight > nMaxHeight)
                {
                    nHeight = nMaxHeight;
                }
                // The 14 px floor is applied after the cap, so on a track shorter than 14 px
                // nValidHeight goes negative and the clamp below puts the thumb at 0.
                if (nHeight < 14)
                {
                    nHeight = 14;
                }
                int nValidHeight = nMaxHeight - nHeight;
                int nDataRange = Maxinum - Mininum - LargeChange;
                float fOffset = 0;
                if (nDataRange != 0)
                {
                    // The value is stored as given and counted from Mininum. Example: Value 45,
                    // range 100-0-10=90, track 168-16=152, so the offset is 0.5 and the top is 76.
                    // With a range of 0, the thumb stays at the top.
                    fOffset = (float)(this.value - Mininum) / nDataRange;
                }
                float fTop = fOffset * nValidHeight;
                // Only this setter maps a value to moThumbTop, kept on the track. Changing
                // Mininum, Maxinum, LargeChange or the size maps the value again through it.
                moThumbTop = Math.Max(0, Math.Min((int)fTop, nValidHeight));
                Invalidate();
                // Scroll is not raised here; only the mouse handlers raise it.
                if (changed && ValueChange != null)
                {
                    ValueChange(this, new EventArgs());
                }
            }
        }

        /// <summary>
        /// 定义是否完全使用用户定义图片
        /// 避免图片大小不对时产生边框错误
        /// </summary>
        public override bool AutoSize
        {
            get
            {
                return base.AutoSize;
            }
            set
            {
                base.AutoSize = value;
                // When turned on, the width is matched to the up arrow image so that the images
                // are drawn at their own width.
                if (this.AutoSize)
                {
                    this.Width = this.upArrowImage.Width;
                }
            }
        }

        #endregion

        #region Events
        /// <summary>
        /// Scroll事件委托
        /// </summary>
        public event System.EventHandler Scroll;

        /// <summary>
        /// 当滑块位置发生改变时触发的事件
        /// </summary>
        public event System.EventHandler ValueChange;
        #endregion


        public VScrollBarEx()
        {
            InitializeComponent();
            // Captured right after the field initializers ran, so these are the resource images
            // whatever the properties are set to later.
            this.resourceImages = new Image[] { upArrowImage, downArrowImage, thumbImage };
            // The three handlers share _MouseDown, moThumbDragging and nClickPoint to carry a drag
            // from press to release.
            this.MouseDown += new MouseEventHandler(VScrollBarEx_MouseDown);
            this.MouseMove += new MouseEventHandler(VScrollBarEx_MouseMove);
            this.MouseUp += new MouseEventHandler(VScrollBarEx_MouseUp);
            // The control draws itself fully, double buffered, and repaints on every resize.
            SetStyle(ControlStyles.UserPaint, true);
            SetStyle(ControlStyles.AllPaintingInWmPaint, true);
            SetStyle(ControlStyles.DoubleBuffer, true);
            SetStyle(ControlStyles.OptimizedDoubleBuffer, true);
            SetStyle(ControlStyles.ResizeRedraw, true);

            this.Width = upArrowImage.Width;
            // The minimum height fits both arrows plus a thumb, using GetThumbHeight at the
            // control's height at this moment.
            this.MinimumSize = new Size(upArrowImage.Width, upArrowImage.Height + downArrowImage.Height + GetThumbHeight());
            this.BackColor = Color.Transparent;
        }

        // UserControl overrides dispose to clean up the component list.
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            // Only the bar's own resource images are disposed, and only on Dispose(); images
            // assigned from outside stay their owner's.
            if (disposing)
            {
                foreach (Image image in resourceImages)
                {
                    image.Dispose();
                }
            }
            base.Dispose(disposing);
        }

        protected override void OnSizeChanged(EventArgs e)
        {
            base.OnSizeChanged(e);
            // Re-running the Value setter keeps the thumb on the same value after the track length
            // changes.
            this.Value = this.value;
        }

        /// <summary>
        /// 获取滑块高度
        /// </summary>
        /// <returns>滑块高度</returns>
        private int GetThumbHeight()
        {
            // Same thumb-height rule as in Value, OnPaint and the mouse handlers.
            int nMaxHeight = this.Height - (upArrowImage.Height + downArrowImage.Height);
            float fHeight = (float)LargeChange / Maxinum * nMaxHeight;
            int nHeight = (int)fHeight;
            if (nHeight > nMaxHeight)
            {
                nHeight = nMaxHeight;
            }
            if (nHeight < 14)
            {
                nHeight = 14;
            }
            return nHeight;
        }

        // Required by the Visual Designer
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
        }
        /// <summary>
        /// 绘制背景事件
        /// </summary>
        /// <param name="e">事件参数</param>
        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            Graphics g = e.Graphics;
            g.SmoothingMode = SmoothingMode.AntiAlias;

            // The up arrow is stretched to the full width at its own height.
            g.DrawImage(upArrowImage, 0, 0, Width, upArrowImage.Height);

            Brush br = new SolidBrush(channelColor);
            Pen pen = new Pen(borderColor);
            // The channel spans the gap between the arrows, and the two lines mark its left and
            // right edges.
            g.FillRectangle(br, new Rectangle(0, upArrowImage.Height, Width, Height - upArrowImage.Height - downArrowImage.Height - 1));
            g.DrawLine(pen, 0, upArrowImage.Height, 0, Height - downArrowImage.Height - 1);
            g.DrawLine(pen, Width - 1, upArrowImage.Height, Width - 1, Height - downArrowImage.Height - 1);
            br.Dispose();
            pen.Dispose();

            // Recomputed with the same rule so that the drawn thumb matches the top that Value and
            // the mouse handlers set.
            int nMaxHeight = Height - upArrowImage.Height - downArrowImage.Height;
            float fHeight = (float)LargeChange / Maxinum * nMaxHeight;
            int nHeight = (int)fHeight;
            if (nHeight > nMaxHeight)
            {
                nHeight = nMaxHeight;
            }
            if (nHeight < 14)
            {
                nHeight = 14;
            }
            //绘制滑块
            int nPartHeight = 5;
            // moThumbTop is relative to the track, so the up arrow height is added to get client
            // coordinates.
            int nTop = moThumbTop;
            nTop += upArrowImage.Height;
            // Top cap: the first 5 source rows, drawn at their own height.
            g.DrawImage(thumbImage,
                new RectangleF(0, nTop, Width, nPartHeight),
                new Rectangle(0, 0, thumbImage.Width, nPartHeight),
                GraphicsUnit.Pixel);
            nTop += nPartHeight;
            // Middle: the source without both 5 px caps, stretched to the thumb height minus 10.
            // Example: a 16 px thumb gets a 6 px middle.
            g.DrawImage(thumbImage,
                new RectangleF(0, nTop, Width, nHeight - nPartHeight * 2),
                new Rectangle(0, nPartHeight, thumbImage.Width, thumbImage.Height - nPartHeight * 2),
                GraphicsUnit.Pixel);
            nTop += nHeight - nPartHeight * 2;
            // Bottom cap: the last 5 source rows.
            g.DrawImage(thumbImage,
                new RectangleF(0, nTop, Width, nPartHeight),
                new Rectangle(0, thumbImage.Height - nPartHeight, thumbImage.Width, nPartHeight),
                GraphicsUnit.Pixel);

            // Drawn last, at the bottom edge of the control.
            g.DrawImage(downArrowImage, 0, Height - downArrowImage.Height, Width, downArrowImage.Height);
        }
        /// <summary>
        /// 捕获按下鼠标事件
        /// </summary>
        /// <param name="sender">控件对象</param>
        /// <param name="e">事件参数</param>
        void VScrollBarEx_MouseDown(object sender, MouseEventArgs e)
        {
            // The cursor position is read from the screen and converted to client coordinates
            // rather than taken from e.
            Point ptMouseDown = this.PointToClient(Cursor.Position);

            //计算滑块高度
            int nMaxHeight = this.Height - (upArrowImage.Height + downArrowImage.Height);
            float fHeight = (float)LargeChange / Maxinum * nMaxHeight;
            int nHeight = (int)fHeight;
            if (nHeight > nMaxHeight)
            {
                nHeight = nMaxHeight;
            }
            if (nHeight < 14)
            {
                nHeight = 14;
            }
            int nTop = moThumbTop;
            nTop += upArrowImage.Height;
            // The thumb's hit box starts at x 1 and uses the thumb image's width, not the
            // control's.
            Rectangle rtThumb = new Rectangle(new Point(1, nTop), new Size(thumbImage.Width, nHeight));
            if (rtThumb.Contains(ptMouseDown))
            {
                // A press on the thumb only arms the drag; the thumb moves on later MouseMove
                // calls.
                nClickPoint = ptMouseDown.Y - nTop;
                _MouseDown = true;
            }
            // The three tests are independent, so one press is checked against the thumb and
            // against both arrows.
            Rectangle rtArrowTop = new Rectangle(new Point(1, 0), new Size(upArrowImage.Width, upArrowImage.Height));
            if (rtArrowTop.Contains(ptMouseDown))
            {
                int nDataRange = Maxinum - Mininum - LargeChange;
                int nValidHeight = nMaxHeight - nHeight;
                // Both checks keep the divisor nValidHeight positive and skip scrolling when the
                // range is no wider than LargeChange.
                if (nDataRange > 0 && nValidHeight > 0)
                {
                    // Example: a top of 76 with SmallChange 1 becomes 75, and 75/152 of a 90 span
                    // gives 44.4, stored as 44.
                    if (moThumbTop - SmallChange < 0)
                    {
                        moThumbTop = 0;
                    }
                    else
                    {
                        moThumbTop -= SmallChange;
                    }
                    float fOffset = (float)moThumbTop / nValidHeight;
                    // The value is mapped from pixels back to data. For example, a top of 76 on a
                    // 152 px track with Mininum 0, Maxinum 100 and LargeChange 10 gives
                    // 0 + 0.5 * 90 = 45.
                    float value = Mininum + fOffset * (Maxinum - Mininum - LargeChange);
                    // The field is written directly, bypassing the Value setter, so moThumbTop
                    // stays where the arrow put it.
                    this.value = (int)value;
                    // Both events fire on each click that passes the checks above, even when the
                    // thumb was already at the top and the value is unchanged.
                    if (ValueChange != null)
                    {
                        ValueChange(this, new EventArgs());
                    }
                    if (Scroll != null)
                    {
                        Scroll(this, new EventArgs());
                    }
                    Invalidate();
                }
            }
            // The down arrow's box starts where the track ends, at Height minus the down arrow
            // height.
            Rectangle rtArrowBottom = new Rectangle(new Point(1, nMaxHeight + upArrowImage.Height), new Size(downArrowImage.Width, downArrowImage.Height));
            if (rtArrowBottom.Contains(ptMouseDown))
            {
                int nDataRange = Maxinum - Mininum - LargeChange;
                int nValidHeight = nMaxHeight - nHeight;
                if (nDataRange > 0 && nValidHeight > 0)
                {
                    // Clamped to nValidHeight, the lowest top, which maps to Maxinum minus
                    // LargeChange.
                    if (moThumbTop + SmallChange > nValidHeight)
                    {
                        moThumbTop = nValidHeight;
                    }
                    else
                    {
                        moThumbTop += SmallChange;
                    }
                    float fOffset = (float)moThumbTop / nValidHeight;
                    float value = Mininum + fOffset * (Maxinum - Mininum - LargeChange);
                    this.value = (int)value;
                    if (ValueChange != null)
                    {
                        ValueChange(this, new EventArgs());
                    }
                    if (Scroll != null)
                    {
                        Scroll(this, new EventArgs());
                    }
                    Invalidate();
                }
            }
        }
        /// <summary>
        /// 捕获鼠标释放事件
        /// </summary>
        /// <param name="sender">控件对象</param>
        /// <param name="e">事件参数</param>
        void VScrollBarEx_MouseUp(object sender, MouseEventArgs e)
        {
            // Ends any drag; later moves do nothing until a new press lands on the thumb.
            _MouseDown = false;
            moThumbDragging = false;
        }
        /// <summary>
        /// 捕获鼠标移动事件
        /// </summary>
        /// <param name="sender">控件对象</param>
        /// <param name="e">事件参数</param>
        void VScrollBarEx_MouseMove(object sender, MouseEventArgs e)
        {
            // A press on the thumb becomes a drag on the first move after it.
            if (_MouseDown)
            {
                moThumbDragging = true;
            }
            if (moThumbDragging)
            {
                // e.Y is in client coordinates, which MoveThumb expects.
                MoveThumb(e.Y);
            }
            // These events are raised on every mouse move while the thumb is dragged.
            if (moThumbDragging && ValueChange != null)
            {
                ValueChange(this, new EventArgs());
            }
            if (moThumbDragging && Scroll != null)
            {
                Scroll(this, new EventArgs());
            }
        }
        /// <summary>
        /// 移动滑块
        /// </summary>
        /// <param name="y">步距值</param>
        private void MoveThumb(int y)
        {
            //计算滑块高度
            int nDataRange = Maxinum - Mininum;
            int nMaxHeight = this.Height - (upArrowImage.Height + downArrowImage.Height);
            float fHeight = (float)LargeChange / Maxinum * nMaxHeight;
            int nHeight = (int)fHeight;
            if (nHeight > nMaxHeight)
            {
                nHeight = nMaxHeight;
            }
            if (nHeight < 14)
            {
                nHeight = 14;
            }
            int nValidHeight = nMaxHeight - nHeight;
            // Dragging needs the thumb press, a positive range and a track longer than the thumb.
            if (_MouseDown && nDataRange > 0 && nValidHeight > 0)
            {
                // The new top is the cursor minus the up arrow and the grab offset. Example: up
                // arrow 16, grab offset 5 and y 97 give 76, which on a 152 px track with a span of
                // 90 maps to 45.
                int nThumbY = y - (upArrowImage.Height + nClickPoint);
                if (nThumbY < 0)
                {
                    moThumbTop = 0;
                }
                else if (nThumbY > nValidHeight)
                {
                    moThumbTop = nValidHeight;
                }
                else
                {
                    moThumbTop = nThumbY;
                }
                float fOffset = (float)moThumbTop / nValidHeight;
                float value = Mininum + fOffset * (Maxinum - Mininum - LargeChange);
                this.value = (int)value;
                // Processes pending window messages before the repaint for this move is requested.
                Application.DoEvents();
                Invalidate();
            }
        }
        /// <summary>
        /// 响应鼠标滚轮
        /// </summary>
        /// <param name="e">事件参数</param>
        protected override void OnMouseWheel(MouseEventArgs e)
        {
            // Wheel down (negative Delta) moves the thumb down by LargeChange pixels per event,
            // and wheel up moves it up.
            int nDelta = e.Delta < 0 ? this.LargeChange : -1 * this.LargeChange;
            //计算滑块高度
            int nMaxHeight = this.Height - (upArrowImage.Height + downArrowImage.Height);
            float fHeight = (float)LargeChange / Maxinum * nMaxHeight;
            int nHeight = (int)fHeight;
            if (nHeight > nMaxHeight)
            {
                nHeight = nMaxHeight;
            }
            if (nHeight < 14)
            {
                nHeight = 14;
            }
            int nDataRange = Maxinum - Mininum - LargeChange;
            int nValidHeight = nMaxHeight - nHeight;
            // As for the arrows, both checks keep the divisor nValidHeight above zero.
            if (nDataRange > 0 && nValidHeight > 0)
            {
                // Example: a top of 150 with nDelta 10 on a 152 px track is clamped to 152, the
                // bottom.
                if (moThumbTop + nDelta > nValidHeight)
                {
                    moThumbTop = nValidHeight;
                }
                else if (moThumbTop + nDelta < 0)
                {
                    moThumbTop = 0;
                }
                else
                {
                    moThumbTop += nDelta;
                }
                float fOffset = (float)moThumbTop / nValidHeight;
                float value = Mininum + fOffset * (Maxinum - Mininum - LargeChange);
                this.value = (int)value;
                if (ValueChange != null)
                {
                    ValueChange(this, new EventArgs());
                }
                if (Scroll != null)
                {
                    Scroll(this, new EventArgs());
                }
                Invalidate();
            }
        }

    }
}
