/*
 * Tests three controls by their colours and flags. ButtonExt's state is read from the top-left
 * pixel of its BackgroundImage. PictureButton's state is read from the Bitmap that Ui.Paint
 * returns: (0,0) for the hover fill, (1,1) for the outline and (20,15) for the orange picture at
 * the centre. Input goes through Ui.Call with the name of a protected handler and its event
 * arguments. NumberTextBox is judged by whether each KeyPressEventArgs comes back with Handled
 * set.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using Xunit;

namespace AlvaLix.WinFormControl.Tests
{
    public class ButtonTests
    {
        /// <summary>
        /// The expected corner colours of ButtonExt's normal and hover background images.
        /// </summary>
        static readonly Color ButtonBg = Color.FromArgb(0x7F, 0xB2, 0xE5);
        static readonly Color ButtonBgMouseOn = Color.FromArgb(0x3C, 0x84, 0xCC);
        /// <summary>
        /// The expected hover fill and outline colours of PictureButton.
        /// </summary>
        static readonly Color HoverFill = Color.FromArgb(194, 224, 255);
        static readonly Color Outline = Color.FromArgb(51, 153, 255);

        static Color Corner(Image image)
        {
            // The cast throws if the image is not a Bitmap.
            return ((Bitmap)image).GetPixel(0, 0);
        }

        [Fact]
        public void ButtonExt_SwapsImageOnHoverAndRaisesButtonClick()
        {
            ButtonExt button = new ButtonExt();
            object sender = null;
            button.ButtonClick += (s, e) => sender = s;

            Assert.True(Ui.Same(ButtonBg, Corner(button.BackgroundImage)));
            // Entering swaps in the hover image, and leaving restores the normal one.
            Ui.Call(button, "OnMouseEnter", EventArgs.Empty);
            Assert.True(Ui.Same(ButtonBgMouseOn, Corner(button.BackgroundImage)));
            Ui.Call(button, "OnMouseLeave", EventArgs.Empty);
            Assert.True(Ui.Same(ButtonBg, Corner(button.BackgroundImage)));

            button.PerformClick();
            // ButtonClick carries the button itself as the sender.
            Assert.Same(button, sender);

            // An image the caller shares between buttons outlives the one disposed.
            Bitmap shared = new Bitmap(8, 8);
            // other keeps its own reference to shared, so disposing button must leave the bitmap
            // usable. Reading Width on a disposed Bitmap would throw.
            ButtonExt other = new ButtonExt { MouseEnterImg = shared };
            button.MouseEnterImg = shared;
            button.Dispose();
            Assert.Equal(8, shared.Width);
        }

        [Fact]
        public void ButtonExt_CentresVisibleCaptionAndRaisesButtonClickFromIt()
        {
            ButtonExt button = new ButtonExt();
            // The first child control is taken to be the caption; the cast fails otherwise.
            Label caption = (Label)button.Controls[0];
            Assert.False(caption.Visible);

            button.TextVisible = true;
            button.Texts = "确定";
            Assert.True(caption.Visible);
            Assert.Equal("确定", caption.Text);
            // Centred horizontally. For example, a 100-wide button with a 30-wide caption gives
            // Left = 35.
            Assert.Equal((button.Width - caption.Width) / 2, caption.Left);

            object sender = null;
            button.ButtonClick += (s, e) => sender = s;
            Ui.Call(caption, "OnClick", EventArgs.Empty);
            // A click on the caption raises ButtonClick with the caption, not the button, as the
            // sender.
            Assert.Same(caption, sender);
        }

        static PictureButton NewPictureButton()
        {
            Bitmap image = new Bitmap(4, 4);
            using (Graphics g = Graphics.FromImage(image))
            {
                g.Clear(Color.Orange);
            }
            // The 4x4 orange image is only checked at (20,15), the centre of the 40x30 button.
            return new PictureButton { Image = image, Size = new Size(40, 30) };
        }

        [Fact]
        public void PictureButton_PaintsHoverFillAndOutlineThenPressedOutline()
        {
            PictureButton button = NewPictureButton();
            Bitmap normal = Ui.Paint(button);
            // In the normal state the image is drawn and there is no outline.
            Assert.True(Ui.Same(Color.Orange, normal.GetPixel(20, 15)));
            Assert.False(Ui.Same(Outline, normal.GetPixel(1, 1)));

            Ui.Call(button, "OnMouseEnter", EventArgs.Empty);
            Bitmap hover = Ui.Paint(button);
            Assert.True(Ui.Same(HoverFill, hover.GetPixel(0, 0)));
            Assert.True(Ui.Same(Outline, hover.GetPixel(1, 1)));
            Assert.True(Ui.Same(Color.Orange, hover.GetPixel(20, 15)));

            Ui.Call(button, "OnMouseDown", Ui.Mouse(5, 5));
            Bitmap pressed = Ui.Paint(button);
            // While pressed, the hover fill is gone but the outline stays.
            Assert.False(Ui.Same(HoverFill, pressed.GetPixel(0, 0)));
            Assert.True(Ui.Same(Outline, pressed.GetPixel(1, 1)));

            Ui.Call(button, "OnMouseUp", Ui.Mouse(5, 5));
            // The outline disappears after mouse up, even though no OnMouseLeave was sent.
            Assert.False(Ui.Same(Outline, Ui.Paint(button).GetPixel(1, 1)));
        }

        [Fact]
        public void PictureButton_IgnoresOtherButtonsAndPaintsPlainWhenDisabledOrWithoutImage()
        {
            PictureButton button = NewPictureButton();
            // A right-button press must not draw the pressed outline.
            Ui.Call(button, "OnMouseDown", Ui.Mouse(5, 5, MouseButtons.Right));
            Assert.False(Ui.Same(Outline, Ui.Paint(button).GetPixel(1, 1)));

            Ui.Call(button, "OnMouseEnter", EventArgs.Empty);
            button.Enabled = false;
            Bitmap disabled = Ui.Paint(button);
            // Disabled while hovered: neither the fill colour nor the outline colour may match any
            // counted pixel.
            Assert.Equal(0, Ui.Count(disabled, c => Ui.Same(HoverFill, c) || Ui.Same(Outline, c)));

            button.Enabled = true;
            button.Image = null;
            Bitmap plain = Ui.Paint(button);
            // Without an image, the hover state draws neither colour either.
            Assert.Equal(0, Ui.Count(plain, c => Ui.Same(HoverFill, c) || Ui.Same(Outline, c)));
        }

        [Fact]
        public void NumberTextBox_TakesOnlyDigitsAndControlKeys()
        {
            NumberTextBox box = new NumberTextBox();
            // Letters, minus, dot and space are all rejected, so negative or decimal values cannot
            // be typed.
            foreach (char c in "a-.x ")
            {
                KeyPressEventArgs e = new KeyPressEventArgs(c);
                Ui.Call(box, "OnKeyPress", e);
                Assert.True(e.Handled, "typed " + c);
            }
            // Backspace, Ctrl+V and Ctrl+C pass with the digits.
            foreach (char c in "09\b\u0016\u0003")
            {
                KeyPressEventArgs e = new KeyPressEventArgs(c);
                Ui.Call(box, "OnKeyPress", e);
                // The message uses the numeric code, because control characters do not print.
                Assert.False(e.Handled, "typed " + (int)c);
            }
        }
    }
}
