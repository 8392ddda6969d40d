using System;
using System.Collections.Generic;
using System.Drawing;
using System.Reflection;
using System.Windows.Forms;
using AlvaLix.EnumUtility;
using Xunit;

namespace AlvaLix.WinFormControl.Tests
{
    /// <summary>
    /// HScrollBarEx and VScrollBarEx share their surface but no type, so each test drives a bar
    /// through it by name, with a point along the bar's axis.
    /// </summary>
    public class ScrollBarTests
    {
        static readonly Color Thumb = Color.FromArgb(0x6C, 0x9C, 0xC8);

        static int Value(Control bar)
        {
            return (int)bar.GetType().GetProperty("Value").GetValue(bar, null);
        }

        static void SetValue(Control bar, int value)
        {
            bar.GetType().GetProperty("Value").SetValue(bar, value, null);
        }

        static List<string> Record(Control bar)
        {
            List<string> events = new List<string>();
            foreach (string name in new[] { "ValueChange", "Scroll" })
            {
                string copy = name;
                EventInfo info = bar.GetType().GetEvent(name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.DeclaredOnly);
                info.AddEventHandler(bar, new EventHandler((s, e) => events.Add(copy)));
            }
            return events;
        }

        static Point At(bool vertical, int along)
        {
            return vertical ? new Point(8, along) : new Point(along, 8);
        }

        /// <summary>
        /// Where the painted thumb starts along the bar.
        /// </summary>
        static int ThumbStart(Control bar, bool vertical)
        {
            Bitmap bitmap = Ui.Paint(bar);
            int length = vertical ? bar.Height : bar.Width;
            for (int i = 16; i < length - 16; i++)
            {
                Point p = At(vertical, i);
                if (Ui.Same(Thumb, bitmap.GetPixel(p.X, p.Y)))
                {
                    return i;
                }
            }
            return -1;
        }

        /// <summary>
        /// Clicks a point; the record starts with the click.
        /// </summary>
        static void Press(Control bar, bool vertical, int along, List<string> events)
        {
            Point p = At(vertical, along);
            Ui.Point(bar, p.X, p.Y);
            events.Clear();
            Ui.Call(bar, "OnMouseDown", Ui.Mouse(p.X, p.Y));
            Ui.Call(bar, "OnMouseUp", Ui.Mouse(p.X, p.Y));
        }

        /// <summary>
        /// A 200 px bar has a 168 px track and, with LargeChange 10 of 100, a 16 px thumb: 152
        /// free pixels for the values 0 to 90.
        /// </summary>
        static void AssertBarMoves(Control bar, bool vertical)
        {
            using (Form form = Ui.Show(bar))
            {
                List<string> events = Record(bar);
                SetValue(bar, 45);
                Assert.Equal(16 + 76, ThumbStart(bar, vertical));
                Assert.Equal(new[] { "ValueChange" }, events);

                // SmallChange 10 moves the thumb 10 px: 86 / 152 * 90.
                Press(bar, vertical, 195, events);
                Assert.Equal(50, Value(bar));
                Assert.Equal(new[] { "ValueChange", "Scroll" }, events);
                Press(bar, vertical, 5, events);
                Assert.Equal(45, Value(bar));

                events.Clear();
                Ui.Call(bar, "OnMouseWheel", Ui.Mouse(50, 8, MouseButtons.None, -120));
                Assert.Equal(50, Value(bar));
                Assert.Equal(new[] { "ValueChange", "Scroll" }, events);
                Ui.Call(bar, "OnMouseWheel", Ui.Mouse(50, 8, MouseButtons.None, 120));
                Assert.Equal(45, Value(bar));

                // Grab the thumb 3 px in and drag it past the end.
                Point grab = At(vertical, 16 + 76 + 3);
                Ui.Point(bar, grab.X, grab.Y);
                Ui.Call(bar, "OnMouseDown", Ui.Mouse(grab.X, grab.Y));
                Point end = At(vertical, 250);
                Ui.Call(bar, "OnMouseMove", Ui.Mouse(end.X, end.Y));
                Ui.Call(bar, "OnMouseUp", Ui.Mouse(end.X, end.Y));
                Assert.Equal(90, Value(bar));
                Assert.Equal(16 + 152, ThumbStart(bar, vertical));
            }
        }

        /// <summary>
        /// With a range no larger than LargeChange the thumb stays at the start and the arrows and
        /// the wheel do nothing; the arrows stop at either end.
        /// </summary>
        static void AssertBarLimits(Control bar, bool vertical)
        {
            using (Form form = Ui.Show(bar))
            {
                List<string> events = Record(bar);
                Press(bar, vertical, 5, events);
                Assert.Equal(0, Value(bar));
                Press(bar, vertical, 195, events);
                Press(bar, vertical, 195, events);
                Assert.Equal(90, Value(bar));
                Assert.Equal(16 + 152, ThumbStart(bar, vertical));

                bar.GetType().GetProperty("Maxinum").SetValue(bar, 10, null);
                SetValue(bar, 5);
                Assert.Equal(16, ThumbStart(bar, vertical));
                Press(bar, vertical, 195, events);
                Ui.Call(bar, "OnMouseWheel", Ui.Mouse(50, 8, MouseButtons.None, -120));
                Assert.Empty(events);
                Assert.Equal(5, Value(bar));
            }
        }

        /// <summary>
        /// Values count from Mininum, the thumb stays on the track, a new Maxinum places it
        /// again, and an image the caller shares outlives the bar.
        /// </summary>
        static void AssertBarCountsFromMininum(Control bar, bool vertical)
        {
            Bitmap shared = new Bitmap(16, 16);
            using (Form form = Ui.Show(bar))
            {
                List<string> events = Record(bar);
                // Values 20 to 90 on the 152 free pixels.
                bar.GetType().GetProperty("Mininum").SetValue(bar, 20, null);
                SetValue(bar, 55);
                Assert.Equal(16 + 76, ThumbStart(bar, vertical));
                SetValue(bar, 500);
                Assert.Equal(16 + 152, ThumbStart(bar, vertical));

                // One step from the start: 20 + 10 / 152 * 70.
                SetValue(bar, 20);
                Press(bar, vertical, 195, events);
                Assert.Equal(24, Value(bar));

                // Values 20 to 190 on 154 free pixels beside the 14 px thumb: 4 / 170 * 154.
                bar.GetType().GetProperty("Maxinum").SetValue(bar, 200, null);
                Assert.Equal(16 + 3, ThumbStart(bar, vertical));
                bar.GetType().GetProperty("ThumbImage").SetValue(bar, shared, null);
            }
            Assert.Equal(16, shared.Width);
        }

        [Fact]
        public void HScrollBarEx_CountsFromMininumAndKeepsThumbOnTrack()
        {
            AssertBarCountsFromMininum(new HScrollBarEx { Width = 200, Maxinum = 100, LargeChange = 10, SmallChange = 10 }, false);
        }

        [Fact]
        public void VScrollBarEx_CountsFromMininumAndKeepsThumbOnTrack()
        {
            AssertBarCountsFromMininum(new VScrollBarEx { Height = 200, Maxinum = 100, LargeChange = 10, SmallChange = 10 }, true);
        }

        [Fact]
        public void HScrollBarEx_ValuePlacesThumbAndArrowsWheelAndDragMoveIt()
        {
            AssertBarMoves(new HScrollBarEx { Width = 200, Maxinum = 100, LargeChange = 10, SmallChange = 10 }, false);
        }

        [Fact]
        public void HScrollBarEx_StopsAtEndsAndIdlesWithoutRange()
        {
            AssertBarLimits(new HScrollBarEx { Width = 200, Maxinum = 100, LargeChange = 10, SmallChange = 100 }, false);
        }

        [Fact]
        public void VScrollBarEx_ValuePlacesThumbAndArrowsWheelAndDragMoveIt()
        {
            VScrollBarEx bar = new VScrollBarEx { Height = 200, Maxinum = 100, LargeChange = 10, SmallChange = 10 };
            Assert.Equal(ScrollBarType.VScrollBar, bar.ScrollType);
            AssertBarMoves(bar, true);
        }

        [Fact]
        public void VScrollBarEx_StopsAtEndsAndIdlesWithoutRange()
        {
            AssertBarLimits(new VScrollBarEx { Height = 200, Maxinum = 100, LargeChange = 10, SmallChange = 100 }, true);
        }

        [Fact]
        public void VScrollBarEx_WheelLeavesValueWhenThumbFillsTrack()
        {
            // At the minimum height the thumb fills the 14 px track.
            VScrollBarEx bar = new VScrollBarEx { Height = 46 };
            List<string> events = Record(bar);
            Ui.Call(bar, "OnMouseWheel", Ui.Mouse(8, 20, MouseButtons.None, -120));
            Assert.Equal(0, Value(bar));
            Assert.Empty(events);
        }
    }
}
