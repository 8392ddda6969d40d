/*
 * Tests two label controls by painting them to bitmaps and counting pixels of chosen colours.
 * LinkLabelEx should be link-coloured and show a hand cursor and an underline only while hovered,
 * drawing no underline when disabled or when ShowUnderline is off. MutilColorLabel wraps its text,
 * grows in height and colours each occurrence of HighString. It turns the highlights blue under
 * the mouse and raises HighStringClick only on a press over a highlight. Height and hit areas are
 * read after a first paint.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using Xunit;

namespace AlvaLix.WinFormControl.Tests
{
    public class LabelTests
    {
        /// <summary>
        /// The blue that LinkLabelEx uses as its default ForeColor.
        /// </summary>
        static readonly Color LinkColor = Color.FromArgb(1, 91, 171);

        static int UnderlinePixels(Control control)
        {
            Bitmap bitmap = Ui.Paint(control);
            int count = 0;
            for (int x = 0; x < bitmap.Width; x++)
            {
                // Counts the pixels in the bottom row that carry the text colour, which is where
                // an underline lies when AutoSize is on.
                if (Ui.Same(control.ForeColor, bitmap.GetPixel(x, bitmap.Height - 1)))
                {
                    count++;
                }
            }
            return count;
        }

        [Fact]
        public void LinkLabelEx_ShowsHandAndUnderlineWhileHovered()
        {
            LinkLabelEx link = new LinkLabelEx { Text = "link", AutoSize = true };
            Assert.True(Ui.Same(LinkColor, link.ForeColor));
            // While not hovered, the bottom row holds none of the text colour.
            Assert.Equal(0, UnderlinePixels(link));

            Ui.Call(link, "OnMouseEnter", EventArgs.Empty);
            Assert.Equal(Cursors.Hand, link.Cursor);
            // With AutoSize, the hovered underline spans the whole width.
            Assert.Equal(link.Width, UnderlinePixels(link));

            Ui.Call(link, "OnMouseLeave", EventArgs.Empty);
            Assert.Equal(Cursors.Default, link.Cursor);
            Assert.Equal(0, UnderlinePixels(link));
        }

        /// <summary>
        /// Rows that hold a run of ten link-coloured pixels from the left edge, which text alone
        /// does not draw.
        /// </summary>
        static int LineRows(Bitmap bitmap, int fromY = 0)
        {
            int rows = 0;
            for (int y = fromY; y < bitmap.Height; y++)
            {
                int x = 0;
                while (x < 10 && Ui.Same(LinkColor, bitmap.GetPixel(x, y)))
                {
                    x++;
                }
                // A row that is link-coloured right to the far edge is not counted, so only lines
                // shorter than the control are counted.
                if (x == 10 && !Ui.Same(LinkColor, bitmap.GetPixel(bitmap.Width - 1, y)))
                {
                    rows++;
                }
            }
            return rows;
        }

        [Fact]
        public void LinkLabelEx_DrawsNoUnderlineWhenDisabledOrTurnedOff()
        {
            LinkLabelEx link = new LinkLabelEx { Text = "link", AutoSize = false, Size = new Size(80, 60) };
            Ui.Call(link, "OnMouseEnter", EventArgs.Empty);
            // Without AutoSize the line is only as long as the text, and lies under the text,
            // which is centred in the label's height.
            Bitmap hovered = Ui.Paint(link);
            // Rows from y 30 down are the lower half of the 60 px label.
            Assert.True(LineRows(hovered, 30) > 0);
            // The total equals the lower-half count, so no line lies above y 30.
            Assert.Equal(LineRows(hovered), LineRows(hovered, 30));

            // With ShowUnderline off, no line is drawn even while hovered.
            link.ShowUnderline = false;
            Assert.Equal(0, LineRows(Ui.Paint(link)));

            link.ShowUnderline = true;
            link.Enabled = false;
            Bitmap disabled = Ui.Paint(link);
            Assert.Equal(0, LineRows(disabled));
            // Gray text: no pixel keeps the link's blue tint.
            Assert.Equal(0, Ui.Count(disabled, c => c.B > c.R + 40));
            // Some pixels are an equal-channel gray darker than R 200, which shows the text is
            // drawn gray.
            Assert.True(Ui.Count(disabled, c => c.R < 200 && c.R == c.G && c.G == c.B) > 0);
        }

        static MutilColorLabel NewHighlightedLabel()
        {
            // At a width of 80 the text must wrap, and "AB" appears at both its start and its end.
            MutilColorLabel label = new MutilColorLabel { Width = 80, HighString = "AB" };
            label.Text = "AB cdefghijklmnopqrstuvwxyz AB";
            return label;
        }

        static int Reddish(Bitmap bitmap, int fromY)
        {
            int count = 0;
            for (int x = 0; x < bitmap.Width; x++)
            {
                for (int y = fromY; y < bitmap.Height; y++)
                {
                    Color c = bitmap.GetPixel(x, y);
                    // A pixel counts as red when R exceeds 150 and both G and B are under 100.
                    if (c.R > 150 && c.G < 100 && c.B < 100)
                    {
                        count++;
                    }
                }
            }
            return count;
        }

        [Fact]
        public void MutilColorLabel_WrapsGrowsAndColoursEveryHighlight()
        {
            MutilColorLabel label = NewHighlightedLabel();
            int lineHeight = label.Font.Height;
            Ui.Paint(label);
            // After one paint the label is taller than two lines.
            Assert.True(label.Height > 2 * lineHeight, "height " + label.Height);

            Bitmap bitmap = Ui.Paint(label);
            Assert.True(Reddish(bitmap, 0) > 0);
            // The second "AB" ends the text, so it stands on a wrapped line.
            Assert.True(Reddish(bitmap, lineHeight + label.LineDistance) > 0);

            // A highlight that starts a wrapped line is drawn there once, and not again below.
            MutilColorLabel wrapped = new MutilColorLabel { Width = 80, HighString = "AB" };
            wrapped.Text = "xxxxxxxxxxxAB yyyyyyyyyyyyy zz";
            Ui.Paint(wrapped);
            Bitmap lines = Ui.Paint(wrapped);
            Assert.True(Reddish(lines, 0) > 0);
            // Nothing red appears from the third line down.
            Assert.Equal(0, Reddish(lines, 2 * (lineHeight + wrapped.LineDistance)));

            // While the mouse hovers over the first "AB", no red pixel is left anywhere and blue
            // pixels appear.
            Ui.Call(label, "OnMouseMove", Ui.Mouse(2, lineHeight / 2, MouseButtons.None));
            Bitmap hovered = Ui.Paint(label);
            Assert.Equal(0, Reddish(hovered, 0));
            Assert.True(Ui.Count(hovered, c => c.B > 150 && c.R < 100 && c.G < 100) > 0);
        }

        [Fact]
        public void MutilColorLabel_RaisesHighStringClickOnlyOverAHighlight()
        {
            MutilColorLabel label = NewHighlightedLabel();
            // The label is painted first so that the highlight positions are laid out before any
            // press.
            Ui.Paint(label);
            int clicks = 0;
            label.HighStringClick += (s, e) => clicks++;

            // x 40 on the first line falls on plain text, and x 2 falls on the leading "AB". The
            // event fires on mouse down.
            Ui.Call(label, "OnMouseDown", Ui.Mouse(40, 2));
            Assert.Equal(0, clicks);
            Ui.Call(label, "OnMouseDown", Ui.Mouse(2, 2));
            Assert.Equal(1, clicks);
        }
    }
}
