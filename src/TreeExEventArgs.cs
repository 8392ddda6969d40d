/*
 * The node passed to the constructor is stored once and exposed only through the read-only Node
 * property.
 */
using System;
namespace AlvaLix.WinFormControl
{
    // ===========================================================
    /// <summary>
    /// Provides data for a Tree(Node)Ex event
    /// </summary>
    // ===========================================================
    public class TreeExEventArgs : EventArgs
    {
        private TreeNodeEx node;
        public TreeNodeEx Node { get { return node; } }

        public TreeExEventArgs(TreeNodeEx node) { this.node = node; }
    }
}
