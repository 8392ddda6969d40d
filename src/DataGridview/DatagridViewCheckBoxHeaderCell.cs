/*
 * Draws a centred check box in a DataGridView column header and keeps it in step with the check
 * box cells of the same column. Clicking it or pressing Space writes the new value into every
 * row's cell of that column, and editing a row's cell recounts the column and sets the header to
 * unchecked, mixed or checked. The grid's events are hooked on the first paint that finds the cell
 * attached to a grid. The box's bounds are recomputed on each paint, so hit tests use the last
 * painted position. Hot and pressed looks follow the mouse and trigger a repaint.
 */
using System;
using System.Linq;
using System.Drawing;
using System.Windows.Forms;
using System.Windows.Forms.VisualStyles;

namespace AlvaLix.WinFormControl.DataGridview
{
    public class DatagridViewCheckBoxHeaderCell : DataGridViewColumnHeaderCell
    {
        private Rectangle boxBounds;
        private Point cellLocation;
        private bool headerCheckBoxClicked;
        private bool inited;

        public DatagridViewCheckBoxHeaderCell()
        {
            CheckBoxState = CheckBoxState.UncheckedNormal;
        }

        private Action<bool> boxClicked;
        public event Action<bool> CheckBoxClicked
        {
            add { this.boxClicked += value; }
            remove { this.boxClicked -= value; }
        }
        /// <summary>
        /// Public so outside code can raise CheckBoxClicked; it does nothing when no handler is
        /// attached.
        /// </summary>
        public void OnCheckBoxClicked(bool value)
        {
            if (this.boxClicked != null)
                this.boxClicked(value);
        }

        /// <summary>
        /// One value holds the checked, mixed, hot and pressed looks together; the Set helpers are
        /// called on it and their result is assigned back.
        /// </summary>
        public CheckBoxState CheckBoxState { get; set; }

        public bool Checked
        {
            get { return CheckBoxState.IsExactChecked(); }
            set { CheckBoxState = CheckBoxState.SetChecked(value); }
        }

        protected override void Paint(Graphics graphics, Rectangle clipBounds, Rectangle cellBounds, int rowIndex, DataGridViewElementStates dataGridViewElementState, object value, object formattedValue, string errorText, DataGridViewCellStyle cellStyle, DataGridViewAdvancedBorderStyle advancedBorderStyle, DataGridViewPaintParts paintParts)
        {

            // Passes null for value and formatted value, so the base painting gets no header text,
            // and the box is then drawn over it.
            base.Paint(graphics, clipBounds, cellBounds, rowIndex, dataGridViewElementState, null, null, errorText, cellStyle,
                       advancedBorderStyle, paintParts);
            // DataGridView is known only once the cell sits in a grid, so the events are hooked
            // here, and the inited flag keeps them from being hooked twice.
            if (DataGridView != null && !inited)
                InitializeGridEvents();

            // Saved so that mouse coordinates, which arrive relative to the cell, can be turned
            // into the grid coordinates that boxBounds uses.
            cellLocation = cellBounds.Location;
            var size = CheckBoxRenderer.GetGlyphSize(graphics, CheckBoxState.UncheckedNormal);
            // Centres the glyph using integer halves: a 100 by 24 cell at (10, 0) and a 13 by 13
            // glyph give X = 10 + 50 - 6 = 54 and Y = 0 + 12 - 6 = 6.
            boxBounds = new Rectangle(new Point
                                          {
                                              X = cellBounds.Location.X + cellBounds.Width / 2 - size.Width / 2,
                                              Y =
                                                  cellBounds.Location.Y + cellBounds.Height / 2 - size.Height / 2
                                          }, size);
            CheckBoxRenderer.DrawCheckBox(graphics, boxBounds.Location, CheckBoxState);
        }
        protected override void OnMouseClick(DataGridViewCellMouseEventArgs e)
        {
            // Only a click inside the box toggles; before the first paint boxBounds is empty and
            // no point matches.
            if (IsBoxContains(e.X, e.Y))
                ToggleChecked();
            base.OnMouseClick(e);
        }
        protected override void OnMouseDoubleClick(DataGridViewCellMouseEventArgs e)
        {
            if (IsBoxContains(e.X, e.Y))
                ToggleChecked();
            base.OnMouseDoubleClick(e);
        }
        protected override void OnKeyUp(KeyEventArgs e, int rowIndex)
        {
            // Space toggles wherever the pointer is.
            if (e.KeyCode == Keys.Space)
                ToggleChecked();
            base.OnKeyUp(e, rowIndex);
        }

        protected override void OnMouseMove(DataGridViewCellMouseEventArgs e)
        {
            // Each move sets the hot look from the hit test and invalidates the cell, so the box
            // redraws on every move.
            MarkHot(IsBoxContains(e.X, e.Y));
            base.OnMouseMove(e);
        }
        protected override void OnMouseLeave(int rowIndex)
        {
            MarkHot(false);
            base.OnMouseLeave(rowIndex);
        }
        protected override void OnMouseDown(DataGridViewCellMouseEventArgs e)
        {
            // The box looks pressed only when the press lands inside it; OnMouseUp always clears
            // that look.
            MarkPressed(IsBoxContains(e.X, e.Y));
            base.OnMouseDown(e);
        }
        protected override void OnMouseUp(DataGridViewCellMouseEventArgs e)
        {
            MarkPressed(false);
            base.OnMouseUp(e);
        }

        private void InitializeGridEvents()
        {
            inited = true;
            DataGridView.CellValueChanged += GridCellValueChanged;
            DataGridView.CurrentCellDirtyStateChanged += GridCurrentCellDirtyStateChanged;
            // Mono's grid hands no mouse input to header cells, so there the cell takes it from
            // the grid, in cell coordinates as the grid would give them; and a click on a row's
            // check box there reports no dirty cell, so the edit is committed on the click.
            if (Type.GetType("Mono.Runtime") != null)
            {
                DataGridView.CellContentClick += GridCurrentCellDirtyStateChanged;
                DataGridView.MouseMove += (sender, e) => OnMouseMove(ToCellMouseEventArgs(e));
                DataGridView.MouseDown += (sender, e) => OnMouseDown(ToCellMouseEventArgs(e));
                DataGridView.MouseUp += (sender, e) => OnMouseUp(ToCellMouseEventArgs(e));
                DataGridView.MouseLeave += (sender, e) => OnMouseLeave(-1);
                DataGridView.ColumnHeaderMouseClick += (sender, e) =>
                {
                    if (e.ColumnIndex == ColumnIndex)
                        OnMouseClick(e);
                };
            }
        }

        private DataGridViewCellMouseEventArgs ToCellMouseEventArgs(MouseEventArgs e)
        {
            // Row index -1 marks the header row; subtracting cellLocation gives cell-relative
            // coordinates, which IsBoxContains adds back.
            return new DataGridViewCellMouseEventArgs(ColumnIndex, -1, e.X - cellLocation.X, e.Y - cellLocation.Y, e);
        }

        private void GridCellValueChanged(object sender, DataGridViewCellEventArgs e)
        {
            // Set while ToggleChecked writes every row, so those writes do not each trigger a
            // recount.
            if (headerCheckBoxClicked)
                return;
            // The changed cell only serves as a null check; the recount always reads this header's
            // column, whatever column changed.
            RowCheckboxClick(DataGridView[e.ColumnIndex, e.RowIndex]);
        }

        private void GridCurrentCellDirtyStateChanged(object sender, EventArgs e)
        {
            // Committing at once makes the grid raise CellValueChanged as soon as a check box is
            // ticked, instead of when the current cell is left.
            if (DataGridView.CurrentCell is DataGridViewCheckBoxCell)
                DataGridView.CommitEdit(DataGridViewDataErrorContexts.Commit);
        }

        private void RowCheckboxClick(DataGridViewCell checkBox)
        {
            if (checkBox == null)
                return;

            // The new-row placeholder is no row of data, and only a value of true counts as ticked,
            // not one never set. For example, 3 ticked out of 5 rows gives the mixed state.
            var rows = DataGridView.Rows.Cast<DataGridViewRow>().Where(row => !row.IsNewRow).ToList();
            var count = rows.Count(row => true.Equals(row.Cells[ColumnIndex].Value));
            // With no data rows the count is zero, so an empty grid leaves the header unchecked.
            if (count == 0)
                CheckBoxState = CheckBoxState.SetUnchecked(true);
            else if (count < rows.Count)
                CheckBoxState = CheckBoxState.SetMixed(true);
            else
                CheckBoxState = CheckBoxState.SetChecked(true);

            DataGridView.InvalidateCell(this);
        }

        private bool IsBoxContains(int x, int y)
        {
            return boxBounds.Contains(new Point(x + cellLocation.X, y + cellLocation.Y));
        }

        private void ToggleChecked()
        {
            headerCheckBoxClicked = true;
            // The new value is the opposite of Checked and goes to every row, the new-row
            // placeholder included.
            var value = !Checked;
            foreach (DataGridViewRow row in DataGridView.Rows)
                row.Cells[ColumnIndex].Value = value;

            // Refreshes the current cell's editor so that a check box being edited shows the value
            // just written.
            DataGridView.RefreshEdit();

            // Assigns Checked first, then passes the same value to the CheckBoxClicked handlers.
            OnCheckBoxClicked(Checked = value);
            DataGridView.InvalidateCell(this);
            headerCheckBoxClicked = false;
        }

        private void MarkHot(bool value)
        {
            CheckBoxState = CheckBoxState.SetHot(value);
            DataGridView.InvalidateCell(this);
        }

        private void MarkPressed(bool value)
        {
            CheckBoxState = CheckBoxState.SetPressed(value);
            DataGridView.InvalidateCell(this);
        }
    }
}
