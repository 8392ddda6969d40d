/*
 * Holds the tree's shared state: the root node, the public collection over it, the selected and
 * hovered nodes, and the sort settings. It also declares the delegate types used by the node
 * events and the hover-change event raised by the HotNode setter.
 */
using System.Collections.Generic;
using System.Windows.Forms;
using System.Collections;

namespace AlvaLix.WinFormControl
{
    public partial class TreeViewEx : UserControl
    {
        /// <summary>
        /// Created by the constructor and never null afterwards; LoadControl lays out its children.
        /// </summary>
        internal TreeNodeEx root;
        private TreeNodeExCollection nodes;
        private TreeNodeEx selectedNode = null; //最后单击的节点
        private TreeNodeEx hotNode = null; //鼠标悬浮的节点
        /// <summary>
        /// Null disables Sort().
        /// </summary>
        private IComparer treeExSort = null;
        private bool sorted = false;
        #region 代理

        /// <summary>
        /// 委托(节点和树切换)
        /// </summary>
        /// <param name="sender">this</param>
        /// <param name="e">TreeExEventArgs</param>
        public delegate void TreeExEventHandler(object sender, TreeExEventArgs e);

        /// <summary>
        /// 展开取消委托(BeforeExpand)
        /// </summary>
        /// <param name="sender">this</param>
        /// <param name="e">TreeExCancelEventArgs</param>
        public delegate void TreeExCancleEventHandler(object sender, TreeExCancelEventArgs e);

        /// <summary>
        /// 鼠标单击(NodeMouseClick)
        /// </summary>
        /// <param name="sender">this</param>
        /// <param name="e">TreeNodeExMouseClickEventArgs</param>
        public delegate void TreeNodeExMouseClickEventHandler(object sender, TreeNodeExMouseClickEventArgs e);

        /// <summary>
        /// 鼠标悬浮(TreeNodeExHotChange)
        /// </summary>
        public event TreeExEventHandler TreeNodeExHotChange;
        #endregion
    }
}
