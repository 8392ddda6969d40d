/*
 * Carries the EmotionItem that a mouse click hit, together with the button, click count, position
 * and wheel delta copied from the original mouse event.
 */
using System.Windows.Forms;

namespace AlvaLix.WinFormControl.PopupControl
{
    public class EmotionItemMouseClickEventArgs : MouseEventArgs
    {
        private EmotionItem _item;

        public EmotionItemMouseClickEventArgs(EmotionItem item, MouseEventArgs e)
            : base(e.Button, e.Clicks, e.X, e.Y, e.Delta)
        {
            _item = item;
        }

        public EmotionItem Item
        {
            get { return _item; }
        }
    }
}
