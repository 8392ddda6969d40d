/*
 * Tests design-time code. TableClass must keep the settings it is built with. A panel designer
 * must paint a dashed border, in a darkened back colour, round a panel that has no border of its
 * own, and paint nothing once the panel has one. Adornments paints onto a magenta bitmap, so any
 * pixel left magenta was not drawn by the designer.
 */
using System;
using System.Drawing;
using System.Reflection;
using System.Runtime.Serialization;
using System.Windows.Forms;
using System.Windows.Forms.Design;
using AlvaLix.WinFormControl.Editor;
using Xunit;

namespace AlvaLix.WinFormControl.Tests
{
    public class DesignTests
    {
        [Fact]
        public void TableClass_HoldsTheSettingsAsGiven()
        {
            // The arguments are Row, Col, Width, WidthStyle, Space, Padding and Border, in order.
            // The integer width 50 reads back as the float 50f.
            TableClass table = new TableClass(3, 4, 50, WidthStyle.Percent, 2, 5, 0);
            Assert.Equal(new object[] { 3, 4, 50f, WidthStyle.Percent, 2, 5, 0 },
                new object[] { table.Row, table.Col, table.Width, table.WidthStyle, table.Space, table.Padding, table.Border });
        }

        /// <summary>
        /// Paints the adornments of the designer for a panel. Mono's designer base implements
        /// neither AutoResizeHandles, which the constructor sets, nor Initialize without a host,
        /// so the designer is made without its constructor and given the panel directly.
        /// </summary>
        static Bitmap Adornments(Panel panel)
        {
            Type type = typeof(ButtonExt).Assembly.GetType("AlvaLix.WinFormControl.PopupControl.PanelDesigner");
            Assert.True(type.IsSubclassOf(typeof(ScrollableControlDesigner)));
            object designer = FormatterServices.GetUninitializedObject(type);
            // Setting ComponentDesigner's private _component field by reflection makes the
            // designer's component the panel without calling Initialize.
            typeof(System.ComponentModel.Design.ComponentDesigner).GetField("_component", BindingFlags.Instance | BindingFlags.NonPublic).SetValue(designer, panel);
            Bitmap bitmap = new Bitmap(panel.Width, panel.Height);
            using (Graphics g = Graphics.FromImage(bitmap))
            {
                g.Clear(Color.Magenta);
                Ui.Call(designer, "OnPaintAdornments", new PaintEventArgs(g, panel.ClientRectangle));
            }
            return bitmap;
        }

        [Fact]
        public void PanelDesigner_DrawsDashedBorderRoundBorderlessPanel()
        {
            Panel panel = new Panel { Size = new Size(40, 30), BackColor = Color.White };
            Bitmap bitmap = Adornments(panel);
            // The border is expected in ControlPaint.Dark of the panel's white back colour.
            Color line = ControlPaint.Dark(Color.White);
            int top = 0;
            for (int x = 0; x < 40; x++)
            {
                // Counts the pixels of the top row that carry the border colour.
                top += Ui.Same(line, bitmap.GetPixel(x, 0)) ? 1 : 0;
            }
            // Dashed: part of the edge, not all of it.
            Assert.InRange(top, 10, 39);
            // The border reaches the right edge, tested over the first three rows so that a gap in
            // the dashes at the corner does not fail the test.
            Assert.True(Ui.Same(line, bitmap.GetPixel(39, 0)) || Ui.Same(line, bitmap.GetPixel(39, 1)) || Ui.Same(line, bitmap.GetPixel(39, 2)));
            // The centre stays magenta: only the edge is drawn.
            Assert.True(Ui.Same(Color.Magenta, bitmap.GetPixel(20, 15)));

            panel.BorderStyle = BorderStyle.FixedSingle;
            // Once the panel has a FixedSingle border, the designer paints no pixel at all.
            Assert.Equal(0, Ui.Count(Adornments(panel), c => !Ui.Same(Color.Magenta, c)));
        }
    }
}
