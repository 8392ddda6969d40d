/*
 * A ListBox that paints its own rows. The constructor calls InitializeComponent, which switches
 * the control to owner drawing with a row height of 20. OnDrawItem then paints each row with a
 * fill chosen from the three color properties and black text. Unselected rows alternate by index:
 * even indexes (0, 2, …) use RowBackColor1 and odd ones use RowBackColor2.
 */
using System.Windows.Forms;
using System.Drawing;
using System;
using System.ComponentModel;

namespace AlvaLix.WinFormControl
{
    public class ListBoxEx : ListBox
    {
        private IContainer components;

        private enum MoveDirection
        {
            Up,
            Down
        }

        //单数行的背景
        private Color _rowBackColor1 = Color.White;
        [DescriptionAttribute("单数行的背景"), DefaultValue(true)
        , Browsable(true)]
        public Color RowBackColor1
        {
            get { return _rowBackColor1; }
            set
            {
                _rowBackColor1 = value;
            }
        }
        //双数行的背景
        private Color _rowBackColor2 = Color.FromArgb(241, 246, 250);
        [Browsable(true), DefaultValue(true),
        DescriptionAttribute("双数行的背景")]
        public Color RowBackColor2
        {
            get { return _rowBackColor2; }
            set
            {
                _rowBackColor2 = value;
            }
        }
        //选中时的背景
        private Color _selectedColor = Color.FromArgb(60, 148, 212);
        [DefaultValue(true), Browsable(true),
        DescriptionAttribute("选中时的背景")]
        public Color SelectedColor
        {
            get { return _selectedColor; }
            set
            {
                _selectedColor = value;
            }
        }

        public ListBoxEx()
        {
            InitializeComponent();
        }


        protected override void OnDrawItem(DrawItemEventArgs e)
        {
            // Nothing is painted when the list is empty.
            if (base.Items == null || base.Items.Count == 0)
            {
                return;
            }
            // An index of -1 means there is no item to draw.
            if (e.Index == -1)
            {
                return;
            }
            Color itemBackColor = Color.White;//背景
            string text = base.Items[e.Index].ToString();//内容

            //选中行背景
            if ((e.State & DrawItemState.Selected) == DrawItemState.Selected)
            {
                itemBackColor = _selectedColor;
            }
            else
            {
                // 交替背景颜色
                itemBackColor = ((e.Index % 2) == 0 ? _rowBackColor1 : _rowBackColor2);
            }
            //创建画笔
            using (Brush brush = new SolidBrush(itemBackColor))
            {
                //填充背景
                e.Graphics.FillRectangle(brush, e.Bounds);
            }

            // The text is black whatever the row state, including on the selected fill.
            using (Brush brush = new SolidBrush(Color.Black))
            {
                //绘制行内容
                e.Graphics.DrawString(text, e.Font, brush, e.Bounds, StringFormat.GenericDefault);
            }
            // This runs last so the focus outline is drawn over the fill and the text.
            e.DrawFocusRectangle();//画线条  
        }

        protected override void OnMouseWheel(MouseEventArgs e)
        {
            base.OnMouseWheel(e);
            // After the base class scrolls, the whole control is redrawn.
            this.Invalidate();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// DrawMode must be an owner-draw mode, or the OnDrawItem override is not called for the
        /// rows.
        /// </summary>
        private void InitializeComponent()
        {
            this.SuspendLayout();
            this.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawVariable;
            this.ItemHeight = 20;
            this.ResumeLayout(false);

        }
    }
}
