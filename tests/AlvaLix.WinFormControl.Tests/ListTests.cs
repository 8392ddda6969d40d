/*
 * Tests list controls. ListBoxEx must draw rows in alternating stripes and draw the selected row
 * in its own colour. ObjectItemDropdownPanel must build one 20 px ComboBoxItem per item inside its
 * first child panel, scroll when there are many rows, forward row clicks as ItemClicked, and
 * dispose its rows when given a new list.
 */
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Xunit;

namespace AlvaLix.WinFormControl.Tests
{
    public class ListTests
    {
        /// <summary>
        /// Draws a single row into a 100 by 20 magenta bitmap and samples the pixel at (95, 10),
        /// far to the right of the text, so the result is the row's background.
        /// </summary>
        static Color DrawRow(ListBoxEx list, int index, DrawItemState state)
        {
            using (Bitmap bitmap = new Bitmap(100, 20))
            {
                using (Graphics g = Graphics.FromImage(bitmap))
                {
                    g.Clear(Color.Magenta);
                    Ui.Call(list, "OnDrawItem", new DrawItemEventArgs(g, list.Font, new Rectangle(0, 0, 100, 20), index, state));
                }
                return bitmap.GetPixel(95, 10);
            }
        }

        [Fact]
        public void ListBoxEx_DrawsStripedRowsAndSelectedRow()
        {
            ListBoxEx list = new ListBoxEx();
            list.Items.AddRange(new object[] { "a", "b", "c" });
            // Even indices use RowBackColor1 and odd indices RowBackColor2. Selected replaces the
            // stripe with SelectedColor.
            Assert.True(Ui.Same(list.RowBackColor1, DrawRow(list, 0, DrawItemState.None)));
            Assert.True(Ui.Same(list.RowBackColor2, DrawRow(list, 1, DrawItemState.None)));
            Assert.True(Ui.Same(list.RowBackColor1, DrawRow(list, 2, DrawItemState.None)));
            Assert.True(Ui.Same(list.SelectedColor, DrawRow(list, 1, DrawItemState.Selected)));
            // No row to draw: nothing is painted.
            Assert.True(Ui.Same(Color.Magenta, DrawRow(list, -1, DrawItemState.None)));
        }

        static List<object> Numbers(int count)
        {
            return Enumerable.Range(0, count).Cast<object>().ToList();
        }

        static ComboBoxItem[] Rows(ObjectItemDropdownPanel dropdown)
        {
            // The rows are the ComboBoxItem children of the dropdown's first child control.
            return dropdown.Controls[0].Controls.Cast<ComboBoxItem>().ToArray();
        }

        [Fact]
        public void ObjectItemDropdownPanel_BuildsRowsAndRaisesItemClicked()
        {
            ObjectItemDropdownPanel dropdown = new ObjectItemDropdownPanel();
            dropdown.Items = Numbers(10);
            ComboBoxItem[] rows = Rows(dropdown);
            Control panel = dropdown.Controls[0];
            Assert.Equal(10, rows.Length);
            Assert.Equal("3", rows[3].Texts);
            // Rows stack at 20 px each, so row 3 starts at 3 × 20 = 60.
            Assert.Equal(60, rows[3].Top);
            Assert.Equal(20, rows[3].Height);
            // More rows than DefaultItemCount scroll, and leave room for the scroll bar.
            Assert.True(((ScrollableControl)panel).AutoScroll);
            // With AutoScroll on, each row is 17 px narrower than the panel.
            Assert.Equal(panel.Width - 17, rows[3].Width);

            object sender = null;
            dropdown.ItemClicked += (s, e) => sender = s;
            // ItemClicked is raised with the clicked row as its sender.
            Ui.Call(rows[3], "OnMouseClick", Ui.Mouse(5, 5));
            Assert.Same(rows[3], sender);
        }

        [Fact]
        public void ObjectItemDropdownPanel_FewRowsTakeFullWidthAndNullCollapses()
        {
            ObjectItemDropdownPanel dropdown = new ObjectItemDropdownPanel();
            dropdown.Items = Numbers(5);
            Control panel = dropdown.Controls[0];
            // Five rows do not scroll, so each row takes the full panel width.
            Assert.False(((ScrollableControl)panel).AutoScroll);
            ComboBoxItem[] rows = Rows(dropdown);
            Assert.All(rows, row => Assert.Equal(panel.Width, row.Width));

            // A new list disposes the rows of the old one.
            dropdown.Items = null;
            Assert.All(rows, row => Assert.True(row.IsDisposed));
            Assert.Empty(Rows(dropdown));
            // With no rows left, the dropdown is 5 px high.
            Assert.Equal(5, dropdown.Height);
        }
    }
}
