using System.Drawing;
using System.Windows.Forms;
using AlvaLix.Common.Textbox;
using Xunit;

namespace AlvaLix.WinFormControl.Tests
{
    public class TextBoxTests
    {
        static TextBox Part(TelNumUserControl tel, string name)
        {
            return (TextBox)tel.Controls.Find(name, false)[0];
        }

        [Fact]
        public void TelNumUserControl_SplitsAndJoinsNumber()
        {
            TelNumUserControl tel = new TelNumUserControl { Text = "010-12345678" };
            TextBox area = Part(tel, "areaCodeTextBox");
            TextBox number = Part(tel, "numberTextBox");
            Assert.Equal("010", area.Text);
            Assert.Equal("12345678", number.Text);
            Assert.Equal("010-12345678", tel.Text);
            Assert.Equal(12, tel.TextLength);

            area.Text = " ";
            Assert.Equal("12345678", tel.Text);

            tel.ReadOnly = true;
            Assert.True(area.ReadOnly);
            Assert.True(number.ReadOnly);
        }

        [Fact]
        public void TelNumUserControl_SplitsOnlyAtFirstDashAfterAreaCode()
        {
            TelNumUserControl tel = new TelNumUserControl { Text = "010-1234-5678" };
            Assert.Equal("010", Part(tel, "areaCodeTextBox").Text);
            Assert.Equal("1234-5678", Part(tel, "numberTextBox").Text);

            tel.Text = "-5678";
            Assert.Equal("", Part(tel, "areaCodeTextBox").Text);
            Assert.Equal("-5678", Part(tel, "numberTextBox").Text);

            tel.Text = "88886666";
            Assert.Equal("88886666", Part(tel, "numberTextBox").Text);

            // An empty value clears both boxes.
            tel.Text = "010-1234";
            tel.Text = "";
            Assert.Equal("", Part(tel, "areaCodeTextBox").Text);
            Assert.Equal("", Part(tel, "numberTextBox").Text);
        }

        /// <summary>
        /// The font size the box takes for a height: seven pixels less, scaled by em height over
        /// line spacing.
        /// </summary>
        static float FontSizeFor(int height, Font font)
        {
            FontFamily family = font.FontFamily;
            return (height - 7f) * family.GetEmHeight(font.Style) / family.GetLineSpacing(font.Style);
        }

        [Fact]
        public void AdjHeightTextBox_SetsHeightAndScalesFont()
        {
            Panel parent = new Panel { Size = new Size(200, 100) };
            AdjHeightTextBox box = new AdjHeightTextBox();
            parent.Controls.Add(box);

            box.Size_AdjustableHeight = 40;
            Assert.Equal(40, box.Height);
            Assert.Equal(GraphicsUnit.Pixel, box.Font.Unit);
            Assert.Equal(FontSizeFor(40, box.Font), box.Font.Size, 3);
        }

        [Fact]
        public void AdjHeightTextBox_RescalesWithParentWhenFilledOrAnchoredToBottom()
        {
            Panel parent = new Panel { Size = new Size(200, 100) };
            AdjHeightTextBox filled = new AdjHeightTextBox();
            parent.Controls.Add(filled);
            filled.Dock = DockStyle.Fill;
            Assert.Equal(FontSizeFor(100, filled.Font), filled.Font.Size, 3);
            parent.Height = 60;
            Assert.Equal(FontSizeFor(60, filled.Font), filled.Font.Size, 3);

            Panel other = new Panel { Size = new Size(200, 100) };
            AdjHeightTextBox anchored = new AdjHeightTextBox { Top = 10, Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left };
            other.Controls.Add(anchored);
            int height = anchored.Height;
            float largest = 0;
            anchored.FontChanged += (s, e) => largest = System.Math.Max(largest, anchored.Font.Size);
            // The box keeps its Top and its gap to the bottom, so it grows by what the parent grows,
            // and takes no larger font on the way.
            other.Height = 150;
            Assert.Equal(FontSizeFor(height + 50, anchored.Font), anchored.Font.Size, 3);
            Assert.Equal(anchored.Font.Size, largest, 3);
        }

        [Fact]
        public void AdjHeightTextBox_StaysPlainWithoutParentOrWhenMultiline()
        {
            AdjHeightTextBox free = new AdjHeightTextBox();
            int height = free.Height;
            Font font = free.Font;
            free.Size_AdjustableHeight = 40;
            Assert.Equal(height, free.Height);
            Assert.Same(font, free.Font);

            Panel parent = new Panel { Size = new Size(200, 100) };
            AdjHeightTextBox multiline = new AdjHeightTextBox { Multiline = true };
            parent.Controls.Add(multiline);
            height = multiline.Height;
            multiline.Size_AdjustableHeight = 70;
            multiline.Dock = DockStyle.Fill;
            Assert.Equal(GraphicsUnit.Point, multiline.Font.Unit);
            Assert.Equal(100, multiline.Height);
        }
    }
}
