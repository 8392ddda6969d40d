/*
 * Tests a check-box header cell on a DataGridView by sending mouse events to a shown grid and
 * reading back the row values and the header's CheckBoxState. NewGrid puts the header on column 0
 * of a three-row grid, BoxCentre finds the middle of a cell, with row -1 meaning the header, and
 * Click sends down, click and up in that order. Each of these steps changes the header's look, as
 * the hover test shows: pressed on down, checked on click, normal on up. The tests cover several
 * behaviours. The header ticks every row, and it follows row edits made by click or by code. Null
 * values and the new row count as clear. The CheckBoxState helpers change either the check half or
 * the look half and keep the other.
 */
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using System.Windows.Forms.VisualStyles;
using AlvaLix.WinFormControl.DataGridview;
using Xunit;

namespace AlvaLix.WinFormControl.Tests
{
    public class DataGridViewTests
    {
        static DataGridView NewGrid(DatagridViewCheckBoxHeaderCell header)
        {
            // With AllowUserToAddRows off there is no new-row placeholder, so the grid holds
            // exactly the three added rows, and Rows never meets a null value.
            DataGridView grid = new DataGridView { Size = new Size(300, 200), AllowUserToAddRows = false };
            grid.Columns.Add(new DataGridViewCheckBoxColumn { HeaderCell = header, Width = 60 });
            for (int i = 0; i < 3; i++)
            {
                // Every row starts clear, so the header starts unchecked.
                grid.Rows.Add(false);
            }
            return grid;
        }

        static Point BoxCentre(DataGridView grid, int row = -1)
        {
            // With row -1 the rectangle is the header cell. For example, a cell at (41, 0) that is
            // 60 by 23 gives the centre (71, 11) after integer division.
            Rectangle cell = grid.GetCellDisplayRectangle(0, row, false);
            return new Point(cell.X + cell.Width / 2, cell.Y + cell.Height / 2);
        }

        static bool[] Rows(DataGridView grid)
        {
            // The cast to bool throws on a null value, so this only suits grids whose rows all
            // hold a bool.
            return grid.Rows.Cast<DataGridViewRow>().Select(r => (bool)r.Cells[0].Value).ToArray();
        }

        /// <summary>
        /// A left click as the grid receives it: down, click, up.
        /// </summary>
        static void Click(DataGridView grid, Point p)
        {
            // The mouse handlers are protected, so Ui.Call invokes them by name.
            Ui.Call(grid, "OnMouseDown", Ui.Mouse(p.X, p.Y));
            Ui.Call(grid, "OnMouseClick", Ui.Mouse(p.X, p.Y));
            Ui.Call(grid, "OnMouseUp", Ui.Mouse(p.X, p.Y));
        }

        [Fact]
        public void CheckBoxHeader_TicksEveryRowAndFollowsTheRows()
        {
            DatagridViewCheckBoxHeaderCell header = new DatagridViewCheckBoxHeaderCell();
            DataGridView grid = NewGrid(header);
            List<bool> clicked = new List<bool>();
            // Records each value the header reports, so the test can check how many times the
            // event fired and with what.
            header.CheckBoxClicked += value => clicked.Add(value);
            using (Ui.Show(grid))
            {
                Point box = BoxCentre(grid);
                // One header click ticks all three rows and raises CheckBoxClicked once, with
                // true.
                Click(grid, box);
                Assert.Equal(new[] { true, true, true }, Rows(grid));
                Assert.Equal(new[] { true }, clicked);
                Assert.True(header.Checked);

                // A click on row 1's box flips only that row, and the header turns mixed.
                Click(grid, BoxCentre(grid, 1));
                Assert.Equal(new[] { true, false, true }, Rows(grid));
                Assert.True(header.CheckBoxState.IsExactMixed());
                // Changes made in code update the header as well. Row 1 is already clear, so
                // clearing rows 0 and 2 leaves every row clear, and re-ticking row 2 makes the
                // header mixed again.
                grid.Rows[0].Cells[0].Value = false;
                grid.Rows[2].Cells[0].Value = false;
                Assert.True(header.CheckBoxState.IsExactUnchecked());
                grid.Rows[2].Cells[0].Value = true;

                // From mixed, a click ticks every row.
                Click(grid, box);
                Assert.Equal(new[] { true, true, true }, Rows(grid));
                // From checked, a click clears every row, so the event has reported true, true,
                // false.
                Click(grid, box);
                Assert.Equal(new[] { false, false, false }, Rows(grid));
                Assert.Equal(new[] { true, true, false }, clicked);
            }
        }

        [Fact]
        public void CheckBoxHeader_CountsRowsWithoutValueAsClearAndSkipsTheNewRow()
        {
            DatagridViewCheckBoxHeaderCell header = new DatagridViewCheckBoxHeaderCell();
            // AllowUserToAddRows keeps its default here, so the grid ends with a new-row
            // placeholder. Rows.Add() with no argument leaves the second row without a value.
            DataGridView grid = new DataGridView { Size = new Size(300, 200) };
            grid.Columns.Add(new DataGridViewCheckBoxColumn { HeaderCell = header, Width = 60 });
            grid.Rows.Add(false);
            grid.Rows.Add();
            using (Ui.Show(grid))
            {
                // Row 0 ticked beside the valueless row gives mixed, so a missing value counts as
                // clear. Ticking row 1 then gives checked, so the placeholder row is not counted.
                Click(grid, BoxCentre(grid, 0));
                Assert.True(header.CheckBoxState.IsExactMixed());
                Click(grid, BoxCentre(grid, 1));
                Assert.True(header.CheckBoxState.IsExactChecked());
            }
        }

        [Fact]
        public void CheckBoxHeader_LooksHotAndPressedOnlyOverTheBox()
        {
            DatagridViewCheckBoxHeaderCell header = new DatagridViewCheckBoxHeaderCell();
            DataGridView grid = NewGrid(header);
            using (Ui.Show(grid))
            {
                Point box = BoxCentre(grid);
                // MouseButtons.None makes the move a hover, not a drag.
                Ui.Call(grid, "OnMouseMove", Ui.Mouse(box.X, box.Y, MouseButtons.None));
                Assert.Equal(CheckBoxState.UncheckedHot, header.CheckBoxState);
                // 20 px right of the box centre lies in the 60 px header cell but off the box.
                Ui.Call(grid, "OnMouseMove", Ui.Mouse(box.X + 20, box.Y, MouseButtons.None));
                Assert.Equal(CheckBoxState.UncheckedNormal, header.CheckBoxState);

                // A click off the box changes neither the look nor any row.
                Click(grid, new Point(box.X + 20, box.Y));
                Assert.Equal(CheckBoxState.UncheckedNormal, header.CheckBoxState);
                Assert.Equal(new[] { false, false, false }, Rows(grid));
                // Pressed shows only while the button is down. The click turns it checked-pressed,
                // and mouse-up returns it to normal.
                Ui.Call(grid, "OnMouseDown", Ui.Mouse(box.X, box.Y));
                Assert.Equal(CheckBoxState.UncheckedPressed, header.CheckBoxState);
                Ui.Call(grid, "OnMouseClick", Ui.Mouse(box.X, box.Y));
                Assert.Equal(CheckBoxState.CheckedPressed, header.CheckBoxState);
                Ui.Call(grid, "OnMouseUp", Ui.Mouse(box.X, box.Y));
                Assert.Equal(CheckBoxState.CheckedNormal, header.CheckBoxState);
            }
        }

        [Fact]
        public void CheckBoxStateExtension_ChangesOneHalfOfTheStateAndKeepsTheOther()
        {
            // Each Is... helper tests one half of the state: the check half (mixed, unchecked,
            // checked) or the look half (pressed, disabled, hot).
            Assert.True(CheckBoxState.MixedDisabled.IsExactMixed());
            Assert.True(CheckBoxState.CheckedPressed.IsPressed());
            Assert.True(CheckBoxState.UncheckedDisabled.IsDisabled());
            Assert.False(CheckBoxState.CheckedHot.IsExactUnchecked());

            // SetChecked, SetMixed and SetUnchecked replace the check half and keep the look.
            // SetUnchecked(false) yields checked.
            Assert.Equal(CheckBoxState.CheckedHot, CheckBoxState.UncheckedHot.SetChecked(true));
            Assert.Equal(CheckBoxState.UncheckedPressed, CheckBoxState.CheckedPressed.SetChecked(false));
            Assert.Equal(CheckBoxState.MixedDisabled, CheckBoxState.CheckedDisabled.SetMixed(true));
            Assert.Equal(CheckBoxState.CheckedNormal, CheckBoxState.UncheckedNormal.SetUnchecked(false));

            // SetHot and SetDisabled replace the look half and keep the check half.
            Assert.Equal(CheckBoxState.MixedHot, CheckBoxState.MixedNormal.SetHot(true));
            Assert.Equal(CheckBoxState.CheckedNormal, CheckBoxState.CheckedHot.SetHot(false));
            // Clearing a look that is not shown changes nothing.
            Assert.Equal(CheckBoxState.CheckedPressed, CheckBoxState.CheckedPressed.SetHot(false));
            Assert.Equal(CheckBoxState.UncheckedDisabled, CheckBoxState.UncheckedNormal.SetDisabled(true));
        }
    }
}
