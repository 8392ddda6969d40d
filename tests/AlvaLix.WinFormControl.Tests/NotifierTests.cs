/*
 * Tests the message notifier form. AddMessage adds a row, names the count in the title, grows the
 * form by one row and keeps it pinned to the bottom-right of the primary screen's working area.
 * Clicking a row removes it, and removing the last row closes the form, as does "look all" or the
 * close button. The Part helper finds the inner controls by their designer names.
 */
using System;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using AlvaLix.WinFormControl.Notifier;
using Xunit;

namespace AlvaLix.WinFormControl.Tests
{
    public class NotifierTests
    {
        static Control Part(Control form, string name)
        {
            // Searches every nested control. If nothing matches, Find returns an empty array and
            // the [0] index throws.
            return form.Controls.Find(name, true)[0];
        }

        static MsgItemControl[] Rows(MutiNotiferForm form)
        {
            // The message rows are the MsgItemControl children of msgListControl1.
            return Part(form, "msgListControl1").Controls.Cast<MsgItemControl>().ToArray();
        }

        static MutiNotiferForm Open(int messages, out bool[] closed)
        {
            MutiNotiferForm form = new MutiNotiferForm();
            // A C# lambda cannot use an out parameter, so the handler writes into a one-element
            // array that is then handed out as closed.
            bool[] flag = new bool[1];
            form.FormClosed += (s, e) => flag[0] = true;
            form.Show();
            for (int i = 1; i <= messages; i++)
            {
                // The messages are named 消息1, 消息2 and so on, and message i has the count i.
                form.AddMessage(new Bitmap(16, 16), "消息" + i, i);
            }
            closed = flag;
            return form;
        }

        static void AssertPinned(Form form)
        {
            Rectangle area = Screen.PrimaryScreen.WorkingArea;
            // The form's bottom-right corner must sit exactly on the working area's bottom-right
            // corner.
            Assert.Equal(new Point(area.Right - form.Width, area.Bottom - form.Height), form.Location);
        }

        [Fact]
        public void MutiNotiferForm_AddMessageAddsRowGrowsAndPinsToBottomRight()
        {
            MutiNotiferForm form = new MutiNotiferForm();
            form.Show();
            int height = form.Height;
            form.AddMessage(new Bitmap(16, 16), "消息", 3);
            MsgItemControl row = Rows(form).Single();
            // The title shows the number of rows, and the row shows its count in brackets.
            Assert.Equal("消息盒子(1)", form.Text);
            Assert.Equal("消息", Part(row, "lbMsg").Text);
            Assert.Equal("(3)", Part(row, "lbCount").Text);
            // The form grows by exactly one row height.
            Assert.Equal(height + row.Height, form.Height);
            AssertPinned(form);

            Ui.Call(row, "OnMouseEnter", EventArgs.Empty);
            // Hover turns the row DodgerBlue, and leaving it restores Transparent.
            Assert.Equal(Color.DodgerBlue, row.BackColor);
            Ui.Call(row, "OnMouseLeave", EventArgs.Empty);
            Assert.Equal(Color.Transparent, row.BackColor);
            form.Close();
        }

        [Fact]
        public void MutiNotiferForm_DrawsItsTitleAtTitleLocation()
        {
            MutiNotiferForm form = new MutiNotiferForm();
            Bitmap bitmap = Ui.Paint(form);
            // A pixel counts as dark when all three channels are under 100.
            Func<Color, bool> dark = c => c.R < 100 && c.G < 100 && c.B < 100;
            int inTitle = 0;
            for (int x = form.TitleLocation.X; x < form.Width; x++)
            {
                for (int y = form.TitleLocation.Y; y < form.TitleLocation.Y + form.Font.Height + 4; y++)
                {
                    inTitle += dark(bitmap.GetPixel(x, y)) ? 1 : 0;
                }
            }
            Assert.True(inTitle > 0);
            // Every dark pixel lies inside the title box, which runs from TitleLocation to the
            // right edge and is Font.Height + 4 tall.
            Assert.Equal(0, Ui.Count(bitmap, dark) - inTitle);
        }

        [Fact]
        public void MutiNotiferForm_RowClickRemovesRowAndTheLastClosesTheForm()
        {
            bool[] closed;
            MutiNotiferForm form = Open(2, out closed);
            int height = form.Height;
            MsgItemControl first = Rows(form).First(r => Part(r, "lbMsg").Text == "消息1");
            // Clicking the message label inside a row removes that row, and the form shrinks and
            // stays pinned.
            Ui.Call(Part(first, "lbMsg"), "OnClick", EventArgs.Empty);
            Assert.Single(Rows(form));
            Assert.Equal("消息盒子(1)", form.Text);
            Assert.Equal(height - first.Height, form.Height);
            AssertPinned(form);
            Assert.False(closed[0]);

            // Clicking the last row leaves zero rows and closes the form.
            Ui.Call(Rows(form)[0], "OnClick", EventArgs.Empty);
            Assert.Equal("消息盒子(0)", form.Text);
            Assert.True(closed[0]);
        }

        [Fact]
        public void MutiNotiferForm_ViewAllAndCloseButtonCloseTheForm()
        {
            bool[] closed;
            MutiNotiferForm form = Open(3, out closed);
            Control list = Part(form, "msgListControl1");
            // "Look all" empties the list and closes the form.
            Ui.Call(Part(form, "lbLookAll"), "OnClick", EventArgs.Empty);
            Assert.Empty(list.Controls);
            Assert.True(closed[0]);

            form = Open(1, out closed);
            Ui.Call(Part(form, "btnClose"), "OnClick", EventArgs.Empty);
            Assert.True(closed[0]);
        }
    }
}
