using System.Windows.Forms;
namespace AlvaLix.WinFormControl
{
    /// <summary>
    /// Provides data for the TreeNodeMouseClick event of the TreeView class.
    /// </summary>
    public class TreeNodeExMouseClickEventArgs : MouseEventArgs
    {
        /// <summary>
        /// Initializes a new instance of the TreeNodeMouseClickEventArgs class.
        /// </summary>
        /// <param name="node">The node that was clicked to raise the event.</param>
        /// <param name="button">One of the MouseButtons values indicating the mouse button that was pressed.</param>
        /// <param name="clicks">The number of times the mouse button was pressed.</param>
        /// <param name="x">The x-coordinate of the mouse.</param>
        /// <param name="y">The y-coordinate of the mouse.</param>
        public TreeNodeExMouseClickEventArgs(TreeNodeEx node, MouseButtons button, int clicks, int x, int y)
            : base(button, clicks, x, y, 0) { this.node = node; }
        /// <summary>
        /// The wheel delta passed to the base is always 0, so Delta never reports wheel movement
        /// here. The node is kept exactly as passed, and null is not rejected.
        /// </summary>
        private TreeNodeEx node;

        /// <summary>
        /// Gets the node that was clicked by the mouse.
        /// </summary>
        /// <value>The TreeNode that was clicked by the mouse.</value>
        public TreeNodeEx Node { get { return node; } }
    }
}
