/*
 * Tests the emotion parts. The file manager lists gif items sorted by key and looks them up by key
 * and by quick-input code. The type converter chooses the constructor used to recreate an
 * EmotionItem at design time. The click event arguments carry both the item and the mouse data.
 */
using System;
using System.ComponentModel;
using System.ComponentModel.Design.Serialization;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using AlvaLix.WinFormControl.PopupControl;
using Xunit;

namespace AlvaLix.WinFormControl.Tests
{
    public class EmotionTests
    {
        [Fact]
        public void EmotionFileManager_ListsItemsByKeyAndFindsThemByKeyAndCode()
        {
            // FileItems must come out already ordered by Key.
            string[] keys = EmotionFileManager.FileItems.Select(item => item.Key).ToArray();
            Assert.Equal(keys.OrderBy(key => key), keys);
            // The 14 registered gifs and 100.gif, which the tests put in the folder.
            Assert.Equal(15, keys.Length);

            // KeyItems and SearchCodeItems both hold the same item instance for 000.gif.
            EmotionFileItem first = EmotionFileManager.KeyItems["/:EK000:"];
            Assert.Equal("000.gif", first.FileName);
            Assert.Same(first, EmotionFileManager.SearchCodeItems["/jy"]);
            // An item with no registered code gets an empty quick-input code, not null.
            Assert.Equal("", EmotionFileManager.KeyItems["/:EK100:"].QuickInputCode);
            Assert.Equal("100.gif", EmotionFileManager.KeyItems["/:EK100:"].FileName);

            // 006.gif has a key but is not reachable by code, so SearchCodeItems holds only 13 of
            // the 15 items, with 006.gif and 100.gif left out.
            Assert.True(EmotionFileManager.KeyItems.ContainsKey("/:EK006:"));
            Assert.DoesNotContain(EmotionFileManager.SearchCodeItems.Values, item => item.FileName == "006.gif");
            Assert.Equal(13, EmotionFileManager.SearchCodeItems.Count);
        }

        static InstanceDescriptor Describe(EmotionItem item)
        {
            // TypeDescriptor finds the item's converter, and ConvertTo InstanceDescriptor yields
            // the constructor and arguments that recreate the item.
            return (InstanceDescriptor)TypeDescriptor.GetConverter(item).ConvertTo(item, typeof(InstanceDescriptor));
        }

        [Fact]
        public void EmotionItemConverter_WritesTheFullestConstructorWhoseValuesAreSet()
        {
            Bitmap image = new Bitmap(1, 1);
            // When name, tooltip and image are all set, the three-argument constructor is chosen,
            // and invoking it gives an equal item that shares the same image.
            InstanceDescriptor full = Describe(new EmotionItem("微笑", "提示", image));
            Assert.True(full.IsComplete);
            Assert.Equal(new object[] { "微笑", "提示", image }, full.Arguments.Cast<object>());
            EmotionItem copy = (EmotionItem)full.Invoke();
            Assert.Equal("提示", copy.ToolTip);
            Assert.Same(image, copy.Image);

            Assert.Equal(new object[] { "微笑", image }, Describe(new EmotionItem("微笑", image)).Arguments.Cast<object>());
            // With only a name, the one-argument constructor is chosen, so a tooltip set by
            // property is not among the arguments. With no name, the parameterless constructor is
            // chosen.
            Assert.Equal(new object[] { "微笑" }, Describe(new EmotionItem("微笑") { ToolTip = "提示" }).Arguments.Cast<object>());
            InstanceDescriptor empty = Describe(new EmotionItem { ToolTip = "提示", Image = image });
            Assert.Empty(empty.Arguments);
            Assert.IsType<EmotionItem>(empty.Invoke());

            // A null destination type throws ArgumentNullException.
            Assert.Throws<ArgumentNullException>(() => new EmotionItemConverter().ConvertTo(null, null, new EmotionItem(), null));
        }

        [Fact]
        public void EmotionItemMouseClickEventArgs_CarriesItemAndMouseData()
        {
            EmotionItem item = new EmotionItem("微笑");
            // The MouseEventArgs arguments are button, clicks, x, y and delta, and the wrapper
            // passes each one through.
            EmotionItemMouseClickEventArgs e = new EmotionItemMouseClickEventArgs(item, new MouseEventArgs(MouseButtons.Right, 2, 3, 4, 120));
            Assert.Same(item, e.Item);
            Assert.Equal(new object[] { MouseButtons.Right, 2, 3, 4, 120 }, new object[] { e.Button, e.Clicks, e.X, e.Y, e.Delta });
        }
    }
}
