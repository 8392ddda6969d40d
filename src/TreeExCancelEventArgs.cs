/*
 * Event data naming a TreeNodeEx together with a Cancel flag whose initial value the constructor
 * sets.
 */
using System.ComponentModel;
namespace AlvaLix.WinFormControl
{
    public class TreeExCancelEventArgs : CancelEventArgs
    {
        private TreeNodeEx node;
        public TreeNodeEx Node { get { return node; } }

        public TreeExCancelEventArgs(TreeNodeEx node, bool cancel) : base(cancel) { this.node = node; }
    }
}
