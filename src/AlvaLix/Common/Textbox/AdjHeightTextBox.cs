using System;
using System.Windows.Forms;
using System.Drawing;
using System.ComponentModel;

namespace AlvaLix.Common.Textbox
{
    /// <summary>
    /// The textbox with adjustable Height.
    /// </summary>
    public class AdjHeightTextBox : TextBox
    {
        /// <summary>
        /// OnDockChanged sizes the font from this, so it must hold the height from before the
        /// control was last docked Left, Right or Fill.
        /// </summary>
        private int ciPreDockHeight;		// what the original height was before being Dock = Left, Right or Fill etc.
        private int ciOrigDistanceToBottom;	// remembers the distance until the the Parent's bottom that this TextBox was originally placed
        private bool IsMultiLine;	//	set true on the Multiline method
        private Control ciParent;	//	the parent whose resizes this TextBox follows
        private System.ComponentModel.Container components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing)
                if (components != null)
                    components.Dispose();
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            // 
            // AdjHeightTextBox
            // 
            this.components = new System.ComponentModel.Container();
        }

        #region Constructor
        public AdjHeightTextBox()
        {
            InitializeComponent();
        }

        #endregion

        #region Method

        #region Private Method

        /// <summary>
        /// This method returns a Font with a size appropriate for the specified height.
        /// </summary>
        /// <param name="TextBoxHeight">TextBox height</param>
        /// <param name="OriginalFont">Original font</param>
        /// <returns></returns>
        private static System.Drawing.Font GetFontForTextBoxHeight(int TextBoxHeight, System.Drawing.Font OriginalFont)
        {
            float fHeight = TextBoxHeight;
            Font FontToReturn = new Font(OriginalFont.FontFamily, OriginalFont.Size, OriginalFont.Style, GraphicsUnit.Pixel);

            //
            //	ignore ridiculous heights like zero and less
            //
            if (fHeight < 8f)
                fHeight = 8f;

            //
            //	Calculate a font size (in points) for a TextBox the height passed in.
            //
            float fEmHeight = FontToReturn.FontFamily.GetEmHeight(FontToReturn.Style);
            float fFontLineSpacing = FontToReturn.FontFamily.GetLineSpacing(FontToReturn.Style);
            // Seven pixels of the height are left out, then the rest is scaled by em height over
            // line spacing: height 30, em 2048 and spacing 2355 give 23 * 2048 / 2355, about 20
            // pixels.
            float fPixelFontSize = ((fHeight - 7) * fEmHeight / fFontLineSpacing);

            //
            //	Put that font size into the Font object to return.
            //
            Font SizedFont = new Font(FontToReturn.FontFamily, fPixelFontSize, FontToReturn.Style, GraphicsUnit.Pixel);
            FontToReturn.Dispose();

            return SizedFont;
        }

        /// <summary>
        /// True with no parent, while disposing, or when multiline; every override then falls back
        /// to plain TextBox behaviour and the font is never rescaled.
        /// </summary>
        private bool DoDefault()
        {
            return Parent == null || this.Disposing || this.IsMultiLine;
        }

        #endregion

        #endregion

        #region Properties
        [
        Category("Layout"),
        Description("Set the TextBox.Height.")
        ]
        public int Size_AdjustableHeight
        {
            get { return Height; }
            set
            {
                // With no parent, in multiline mode or during disposal, the value is dropped
                // entirely and Height is left unchanged.
                if (DoDefault())
                    return;
                if (value != Height)
                {
                    Height = value;
                    // Records the gap to the parent's bottom for the new height, which
                    // OnSizeChanged uses while the control is anchored to the bottom.
                    ciOrigDistanceToBottom = this.Parent.ClientSize.Height - this.Top - value;
                    this.Font = GetFontForTextBoxHeight(value, this.Font);	//	do this every time OnSizeChanged happens, even for the designer
                }
            }
        }

        public override bool Multiline
        {
            get { return base.Multiline; }
            set
            {
                //	the Designer sets the Multiline before setting the Parent
                //	so, this code block applies the MultLine before the Parent is set
                //	in order to avoid unnecessary coding.
                IsMultiLine = value;
                base.Multiline = value;
            }
        }

        public override DockStyle Dock
        {
            get
            {
                return base.Dock;
            }
            set
            {
                //	the Designer sets the Dock property before setting the Parent.
                //	so, this code block applies the Dock before the Parent is set
                //	in order to avoid unnecessary coding.
                if (DoDefault())
                {
                    base.Dock = value;
                    return;
                }
                // DockStyle is not a flags enum; with Left = 3, Right = 4 and Fill = 5 these masks
                // match only those three values. The height is saved only on entering one of them
                // from another style.
                if ((value & DockStyle.Left) == DockStyle.Left || (value & DockStyle.Right) == DockStyle.Right || (value & DockStyle.Fill) == DockStyle.Fill)
                    if ((Dock & DockStyle.Left) != DockStyle.Left && (Dock & DockStyle.Right) != DockStyle.Right && (Dock & DockStyle.Fill) != DockStyle.Fill)
                        ciPreDockHeight = Height;
                base.Dock = value;
            }
        }
        #endregion

        #region Override
        protected override void OnDockChanged(EventArgs e)
        {
            if (DoDefault())
            {
                base.OnDockChanged(e);
                return;
            }
            // Sizes from the pre-dock height rather than the current one, and before the base
            // raises DockChanged so handlers already see the new font.
            this.Font = GetFontForTextBoxHeight(ciPreDockHeight, this.Font);	//	do this every time OnSizeChanged happens, even for the designer
            base.OnDockChanged(e);
        }

        protected override void OnParentChanged(EventArgs e)
        {
            // A parent this TextBox has left no longer resizes it.
            if (ciParent != null)
                ciParent.ClientSizeChanged -= new EventHandler(Parent_ClientSizeChanged);
            ciParent = this.Parent;
            if (DoDefault())
            {
                base.OnParentChanged(e);
                return;
            }
            ciOrigDistanceToBottom = this.Parent.ClientSize.Height - Bottom;
            ciPreDockHeight = Height;
            this.Parent.ClientSizeChanged += new EventHandler(Parent_ClientSizeChanged);
            base.OnParentChanged(e);
        }

        private void Parent_ClientSizeChanged(object sender, System.EventArgs e)
        {
            if (DoDefault())
            {
                base.OnDockChanged(e);
                return;
            }
            if ((this.Dock & DockStyle.Left) == DockStyle.Left || (this.Dock & DockStyle.Right) == DockStyle.Right || (this.Dock & DockStyle.Fill) == DockStyle.Fill || (this.Anchor & AnchorStyles.Bottom) == AnchorStyles.Bottom)
                // Docked, the TextBox takes the parent's height; anchored to the bottom, its own height
                // between its Top and the recorded gap to the parent's bottom.
                this.Font = GetFontForTextBoxHeight(this.Dock == DockStyle.None ? Parent.ClientSize.Height - ciOrigDistanceToBottom - Top : Parent.ClientSize.Height, this.Font);	//	do this every time OnSizeChanged happens, even for the designer
        }

        protected override void OnSizeChanged(EventArgs e)
        {
            if (DoDefault())
            {
                base.OnSizeChanged(e);
                return;
            }
            int iHeight = Height;
            // Only exact Left, Right and Fill take the full parent height; Top, Bottom and None
            // fall through to the anchor check.
            switch (Dock)
            {
                case DockStyle.Left:
                case DockStyle.Right:
                case DockStyle.Fill:
                    iHeight = Parent.ClientSize.Height;
                    this.Font = GetFontForTextBoxHeight(iHeight, this.Font);	//	do this every time OnSizeChanged happens, even for the designer
                    break;
                default:
                    if ((this.Anchor & AnchorStyles.Bottom) == AnchorStyles.Bottom)
                    {
                        // Parent client height minus the recorded gap and Top: client height 300,
                        // gap 40 and Top 100 pass 160 to the font sizing.
                        iHeight = Parent.ClientSize.Height - ciOrigDistanceToBottom - Top;
                        this.Font = GetFontForTextBoxHeight(iHeight, this.Font);	//	do this every time OnSizeChanged happens, even for the designer
                    }
                    break;
            }
            base.OnSizeChanged(e);
        }
        #endregion
    }
}
