/*
 * Designer for a Panel that, while the panel has no border and is visible, paints a dashed outline
 * at design time so its bounds can be seen.
 */
using System.Windows.Forms;
using System.Windows.Forms.Design;
using System.Drawing;

namespace AlvaLix.WinFormControl.PopupControl
{
	class PanelDesigner :ScrollableControlDesigner
	{
		public PanelDesigner()
		{
			this.AutoResizeHandles = true;
		}

		protected virtual void DrawBorder(Graphics graphics)
		{
            
			Panel p = (Panel)base.Component;
			if (p != null && p.Visible)
			{
				Pen pen = BorderPen;

				Rectangle cr = this.Control.ClientRectangle;
				// Shrunk by one pixel because DrawRectangle covers Width + 1 by Height + 1 pixels;
				// this keeps the right and bottom edges inside.
				cr.Width -= 1;
				cr.Height -= 1;

				graphics.DrawRectangle(pen, cr);
				pen.Dispose();
			}
		}

		protected override void OnPaintAdornments(PaintEventArgs pe)
		{
			Panel p = (Panel)base.Component;
            
			if (p.BorderStyle == BorderStyle.None)
			{
				DrawBorder(pe.Graphics);
			}
			base.OnPaintAdornments(pe);
		}

		protected Pen BorderPen
		{
			get
			{
				// Dark backgrounds get a lighter line and light ones a darker line; each get
				// returns a new Pen that the caller disposes.
				Color color = this.Control.BackColor.GetBrightness() < 0.5 ? ControlPaint.Light(this.Control.BackColor) : ControlPaint.Dark(this.Control.BackColor);
				Pen pen = new Pen(color);
				pen.DashStyle = System.Drawing.Drawing2D.DashStyle.Dash;
				return pen;
			}
		}
	}
}
