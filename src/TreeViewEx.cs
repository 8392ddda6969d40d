/*
 * Implements a tree view as a scrollable user control whose nodes are child controls stacked
 * vertically. The constructor creates a root node and a node collection over it, and LoadControl
 * walks the root's children depth-first, placing each node one row below the last and descending
 * only into expanded nodes. Resizing the control re-runs that layout, and so does adding or
 * removing a visible node control unless the node flags the change. SelectedNode and HotNode track
 * selection and hover, recolor the affected nodes and raise events. Nodes report clicks, expansion
 * and collapse through the internal NodeOn* methods, which call the overridable On* methods, which
 * in turn call the subscribed handlers.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.ComponentModel;
using System.Drawing;
using System.Collections;

namespace AlvaLix.WinFormControl
{
    public partial class TreeViewEx : UserControl
    {
        /// <summary>
        /// Background colors applied by the SelectedNode and HotNode setters: selected, hovered and
        /// plain, with the selected color taking precedence over hover.
        /// </summary>
        private readonly Color NODE_SELECTED_COLOR = Color.FromArgb(252, 235, 169);
        private readonly Color NODE_ON_COLOR = Color.FromArgb(195, 226, 248);
        private readonly Color NODE_NORMAL_COLOR = Color.White;

        internal List<TreeNodeEx> Child = new List<TreeNodeEx>();
        private int indentWidth = 20;//缩进宽度
        private int rowHeight = 14;//行高
        /// <summary>
        /// -1 means no image; assigning ImageList resets both indices to 0.
        /// </summary>
        private int selectedImageIndex = -1;//选择切换时图片索引
        private int imageIndex = -1;//默认图片索引
        public TreeViewEx()
        {
            // The root must exist before the collection is built over it, because the collection
            // is constructed from the root.
            this.InitializeComponent();
            // Double buffering with all painting done in WM_PAINT reduces flicker while many node
            // controls are moved in one pass.
            this.SetStyle(ControlStyles.OptimizedDoubleBuffer | ControlStyles.AllPaintingInWmPaint, true);
            root = new TreeNodeEx(this);
            nodes = new TreeNodeExCollection(root);
            // Top-level nodes copy this.Width during layout, so every size change must re-run it.
            SizeChanged += new EventHandler(TreeViewEx_SizeChanged);
        }

        private void TreeViewEx_SizeChanged(object sender, EventArgs e)
        {
            LoadControl();
        }

        protected override void OnControlAdded(ControlEventArgs e)
        {
            base.OnControlAdded(e);
            // Re-layout is skipped when the node is hidden or its IsRelationAdd flag is set, so
            // such additions do not each cause a full pass.
            TreeNodeEx tn = e.Control as TreeNodeEx;
            if (!tn.IsRelationAdd && tn.Visible)
            {
                LoadControl();
            }
        }

        protected override void OnControlRemoved(ControlEventArgs e)
        {
            base.OnControlRemoved(e);
            // Mirrors OnControlAdded, using IsRelationDelete to skip the re-layout.
            TreeNodeEx tn = e.Control as TreeNodeEx;
            if (!tn.IsRelationDelete && tn.Visible)
            {
                LoadControl();
            }
        }
        #region 公共属性

        /// <summary>
        /// 是否排序
        /// </summary>
        [Browsable(true), Description("排序")]
        public bool Sorted
        {
            // Stored only; Sort() does not read this flag.
            get { return this.sorted; }
            set { this.sorted = value; }
        }

        /// <summary>
        /// 自定义排序
        /// </summary>
        [Browsable(false)]
        public IComparer TreeExSort
        {
            get { return this.treeExSort; }
            set { this.treeExSort = value; }
        }

        /// <summary>
        /// 默认图片索引
        /// </summary>
        public int ImageIndex
        {
            set
            {
                // The event fires only when the index actually changes, so assigning the same
                // value twice raises nothing.
                if (this.imageIndex != value)
                {
                    this.imageIndex = value;
                    if (this.ImageIndexChanged != null)
                    {
                        this.ImageIndexChanged(this, EventArgs.Empty);
                    }
                }
            }
            get { return this.imageIndex; }
        }

        /// <summary>
        /// 选择切换时图片索引
        /// </summary>
        public int SelectedImageIndex
        {
            set
            {
                if (this.selectedImageIndex != value)
                {
                    this.selectedImageIndex = value;
                    if (this.SelectedImageIndexChanged != null)
                    {
                        this.SelectedImageIndexChanged(this, EventArgs.Empty);
                    }
                }
            }
            get { return this.selectedImageIndex; }
        }

        /// <summary>
        /// 节点的指定行间距
        /// </summary>
        public int ItemHeight
        {
            // Stored only; layout uses each node's own Height, and setting this triggers no
            // re-layout.
            set { this.rowHeight = value; }
            get { return this.rowHeight; }
        }

        /// <summary>
        /// 树视图节点文本和树视图边框之间的距离
        /// </summary>
        public int Indent
        {
            // Stored only; LoadChildControl places every node at x = 0 and does not read this
            // value.
            set { this.indentWidth = value; }
            get { return this.indentWidth; }
        }

        /// <summary>
        /// 被选定的节点
        /// </summary>
        public TreeNodeEx SelectedNode
        {
            set
            {
                // The old node is reset to the plain color before the new one is colored, so only
                // one node shows the selected color. SetImage is called on both nodes after the
                // field changes, so each node can see whether it is the current selection.
                if (this.selectedNode != value)//不是同一个节点
                {
                    TreeNodeEx tn = this.selectedNode;
                    this.selectedNode = value;
                    if (tn != null)
                    {
                        tn.BackColor = this.NODE_NORMAL_COLOR;
                        tn.SetImage();
                    }
                    if (value != null)
                    {
                        value.BackColor = this.NODE_SELECTED_COLOR;
                        value.SetImage();
                    }
                    // Raised on every change, including a change to null, so handlers must accept
                    // a null node.
                    this.OnAfterSelect(new TreeExEventArgs(value));
                }
            }
            get { return this.selectedNode; }
        }

        /// <summary>
        /// 鼠标悬浮
        /// </summary>
        public TreeNodeEx HotNode
        {
            set
            {
                // The selected node is never recolored by hover, so it keeps the selected color
                // when the pointer enters or leaves it.
                if (this.hotNode != value) //不是同一个节点
                {
                    if (this.hotNode != null && !this.hotNode.Equals(this.selectedNode))
                    {
                        this.hotNode.BackColor = this.NODE_NORMAL_COLOR;
                    }
                    if (value != null && !value.Equals(this.selectedNode))
                    {
                        value.BackColor = this.NODE_ON_COLOR;
                    }
                    // The field is updated only after the old node has been reset; setting it
                    // first would make the old node and the new node the same.
                    this.hotNode = value;

                    if (this.TreeNodeExHotChange != null)
                    {
                        this.TreeNodeExHotChange(this, new TreeExEventArgs(value));
                    }
                }
            }
            get { return this.hotNode; }
        }

        /// <summary>
        /// 项的集合
        /// </summary>
        public TreeNodeExCollection Nodes
        {
            set
            {
                // LoadControl walks root.Child rather than this collection, so layout follows what
                // the root holds.
                this.nodes = value;
            }
            get { return this.nodes; }
        }

        /// <summary>
        /// 图片集合
        /// </summary>
        [RefreshProperties(RefreshProperties.Repaint), DefaultValue("")]
        public ImageList ImageList
        {
            set
            {
                if (this.imageList1 != value)
                {
                    this.imageList1 = value;
                    // Goes through the property setters, so ImageIndexChanged and
                    // SelectedImageIndexChanged fire when the old index differed, for example from
                    // the initial -1 to 0.
                    this.ImageIndex = 0;
                    this.SelectedImageIndex = 0;
                }
            }
            get { return this.imageList1; }
        }
        #endregion

        /// <summary>
        /// Running y position shared by LoadControl and LoadChildControl during a single layout
        /// pass; it is meaningless between passes.
        /// </summary>
        private int LocationY = 0;
        /// <summary>
        /// 加载数据 
        /// </summary>
        internal void LoadControl()
        {
            // Node layout is skipped in the designer, so nodes keep whatever positions they have
            // there.
            if (this.DesignMode)
            {
                return;
            }

            this.SuspendLayout();
            // With the vertical scrollbar visible, layout starts above the client area by the
            // scroll offset. For example, with VerticalScroll.Value 30 the first node goes to y =
            // -30, and a 14-pixel node puts the next one at y = -16.
            if (this.VScroll)
            {
                LocationY = -1 * this.VerticalScroll.Value;
            }
            else
            {
                LocationY = 0;
            }
            for (int i = 0; i < root.Child.Count; i++)
            {
                TreeNodeEx tn = root.Child[i];
                tn.Visible = true;
                // Only top-level nodes are given the control's width; the widths of child nodes
                // are not set here.
                tn.Width = this.Width;
                tn.Location = new Point(0, LocationY);
                LocationY += tn.Height;
                // Descendants are placed right after their parent, so an expanded subtree sits
                // between its parent and the parent's next sibling.
                LoadChildControl(tn);                
            }
            this.ResumeLayout();
        }

        /// <summary>
        /// Recursively places the children of expanded nodes. Nodes under a collapsed node are
        /// neither moved nor hidden here, and LocationY does not advance for them.
        /// </summary>
        private void LoadChildControl(TreeNodeEx parentTN)
        {
            if (parentTN.IsExpanded)
            {
                for (int i = 0; i < parentTN.Child.Count; i++)
                {
                    TreeNodeEx childTN = parentTN.Child[i];
                    childTN.Visible = true;
                    // Every depth is placed at x = 0, so any visual indentation must come from the
                    // node control itself.
                    childTN.Location = new Point(0, LocationY);
                    LocationY += childTN.Height;
                    //递归显示子节点内容
                    LoadChildControl(childTN);
                }
            }
        }

        /// <summary>
        /// 完全展开树节点
        /// </summary>
        public void ExpandAll()
        {
            // Expansion starts from the root, so every level is expanded through the root node's
            // own ExpandAll.
            this.root.ExpandAll();
        }

        /// <summary>
        /// 排序
        /// </summary>
        public void Sort()
        {
            // Does nothing when no comparer is set. Only the top-level collection is reordered;
            // child collections keep their order.
            if (this.treeExSort != null)
            {
                TreeNodeEx[] array = new TreeNodeEx[nodes.Count];
                ArrayList list = new ArrayList();
                nodes.CopyTo(array, 0);
                // Clearing before re-adding is needed because the sorted nodes are the same
                // objects, and adding them while still present would duplicate them.
                nodes.Clear();
                list.AddRange(array);
                // ArrayList.Sort is not stable, so nodes that the comparer treats as equal may
                // change order.
                list.Sort(treeExSort);
                nodes.AddRange(list.ToArray());
            }
        }

        /// <summary>
        /// 设置树节点高度
        /// </summary>
        /// <param name="oldNode"></param>
        /// <param name="oldNodeHeight"></param>
        /// <param name="newNode"></param>
        /// <param name="newNodeHeight"></param>
        public void SetNodeHeight(TreeNodeEx oldNode, int oldNodeHeight, TreeNodeEx newNode, int newNodeHeight)
        {
            // Lets a caller shrink one node and grow another, for example the previously and newly
            // active node, with a single re-layout rather than one per change.
            if (oldNode != null)
            {
                oldNode.Height = oldNodeHeight;
            }
            if (newNode != null)
            {
                newNode.Height = newNodeHeight;
            }
            // When both nodes are null, nothing changes and no layout pass runs.
            if (oldNode != null || newNode != null)
            {
                this.LoadControl();
            }
        }

        /// <summary>
        /// 比较短的
        /// </summary>
        ///	<param name="node1">节点1</param>
        ///	<param name="node2">节点2</param>
        ///	<returns>
        ///正数，1更大;
        ///零，相等;
        ///负数，1更小;
        ///</returns>
        private int CompareLevel(TreeNodeEx node1, TreeNodeEx node2)
        {
            // Compares the tree positions of two nodes by walking the deeper node up to the
            // shallower node's level and then comparing sibling indexes. For example, for node1 at
            // level 3 and node2 at level 1, the loop climbs from node1's parent at level 2 to its
            // level-1 ancestor and compares that ancestor's Index with node2.Index.
            int result = 0;
            TreeNodeEx tn = null;
            int c = node1.Level.CompareTo(node2.Level);
            switch (c)
            {
                // Int32.CompareTo returns -1, 0 or 1, so these three cases cover every result.
                case 1:
                    tn = node1.ParentNode;
                    while (tn.Level > node2.Level)
                    {
                        tn = tn.ParentNode;
                    }
                    // If the ancestor is node2 itself, the indexes are equal and the result is 0,
                    // so a node compares equal to its ancestor.
                    result= tn.Index.CompareTo(node2.Index);
                    break;
                case 0:
                    result = node1.Index.CompareTo(node2.Index);
                    break;
                case -1:
                    tn = node2.ParentNode;
                    while (tn.Level > node1.Level)
                    {
                        tn = tn.ParentNode;
                    }
                    result = node1.Index.CompareTo(tn.Index);
                    break;
            }
            return result;
        }

        public void BeginUpdate()
        { }

        public void EndUpdate()
        { }

        #region 事件

        /// <summary>
        /// 委托(图片更改)
        /// </summary>
        public event EventHandler ImageIndexChanged;

        /// <summary>
        /// 委托(选择图片)
        /// </summary>
        public event EventHandler SelectedImageIndexChanged;

        //节点折叠后发生
        public event TreeExEventHandler AfterCollapse
        {
            add { this.onAfterCollapse += value; }
            remove { this.onAfterCollapse -= value; }
        }

        //节点展开后发生
        public event TreeExEventHandler AfterExpand
        {
            add { this.onAfterExpand += value; }
            remove { this.onAfterExpand -= value; }
        }

        //选择节点后发生
        public event TreeExEventHandler AfterSelect
        {
            add { this.onAfterSelect += value; }
            remove { this.onAfterSelect -= value; }
        }

        //节点折叠前发生
        public event TreeExCancleEventHandler BeforeCollapse
        {
            add { this.onBeforeCollapse += value; }
            remove { this.onBeforeCollapse -= value; }
        }

        //节点展开前发生
        public event TreeExCancleEventHandler BeforeExpand
        {
            add { this.onBeforeExpand += value; }
            remove { this.onBeforeExpand -= value; }
        }

        //单击节点发生
        public event TreeNodeExMouseClickEventHandler NodeMouseClick
        {
            add { this.onNodeMouseClick += value; }
            remove { this.onNodeMouseClick -= value; }
        }

        //双击节点发生
        public event TreeNodeExMouseClickEventHandler NodeMouseDoubleClick
        {
            add { this.onNodeMouseDoubleClick += value; }
            remove { this.onNodeMouseDoubleClick -= value; }
        }

        //鼠标悬浮到图标节点上发生
        public event TreeExEventHandler NodePhotoMouseEnter
        {
            add { this.onNodePhotoMouseEnter += value; }
            remove { this.onNodePhotoMouseEnter -= value; }
        }

        //鼠标离开图标节点发生
        public event TreeExEventHandler NodePhotoMouseLeave
        {
            add { this.onNodePhotoMouseLeave += value; }
            remove { this.onNodePhotoMouseLeave -= value; }
        }
        #endregion

        #region 代理

        //折叠节点后
        private TreeExEventHandler onAfterCollapse;

        //展开节点后
        private TreeExEventHandler onAfterExpand;

        //选择节点后
        private TreeExEventHandler onAfterSelect;

        //节点折叠前
        private TreeExCancleEventHandler onBeforeCollapse;

        //节点展开前
        private TreeExCancleEventHandler onBeforeExpand;

        //单击节点
        private TreeNodeExMouseClickEventHandler onNodeMouseClick;

        //双击节点
        private TreeNodeExMouseClickEventHandler onNodeMouseDoubleClick;

        //鼠标悬浮图标节点
        private TreeExEventHandler onNodePhotoMouseEnter;

        //鼠标离开图标节点
        private TreeExEventHandler onNodePhotoMouseLeave;
        #endregion

        #region 内部委托

        /// <summary>
        /// Node controls call these internal entry points, which route through the protected
        /// virtual On* methods so that a subclass override runs before the public handlers.
        /// </summary>
        internal void
        NodeOnAfterCollapse(TreeExEventArgs e)
        {
            this.OnAfterCollapse(e);
        }

        internal void
        NodeOnAfterExpand(TreeExEventArgs e)
        {
            this.OnAfterExpand(e);
        }

        internal void
        NodeOnBeforeCollapse(TreeExCancelEventArgs e)
        {
            this.OnBeforeCollapse(e);
        }

        internal void
        NodeOnBeforeExpand(TreeExCancelEventArgs e)
        {
            this.OnBeforeExpand(e);
        }

        internal void
        NodeOnNodeMouseClick(TreeNodeExMouseClickEventArgs e)
        {
            this.OnNodeMouseClick(e);
        }

        internal void
        NodeOnNodeMouseDoubleClick(TreeNodeExMouseClickEventArgs e)
        {
            this.OnNodeMouseDoubleClick(e);
        }

        internal void
        NodeOnNodePhotoMouseEnter(TreeExEventArgs e)
        {
            this.OnNodePhotoMouseEnter(e);
        }

        internal void
        NodeOnNodePhotoMouseLeave(TreeExEventArgs e)
        {
            this.OnNodePhotoMouseLeave(e);
        }
        #endregion

        #region 虚拟方法

        /// <summary>
        /// 树节点折叠后
        /// </summary>
        /// <param name="e">TreeExEventArgs</param>
        protected virtual void OnAfterCollapse(TreeExEventArgs e)
        {
            // Each On* method checks the private delegate field because the event accessors store
            // handlers there; with no subscriber, the call would throw.
            if (this.onAfterCollapse != null)
            {
                this.onAfterCollapse(this, e);
            }
        }

        /// <summary>
        /// 树节点展开后
        /// </summary>
        /// <param name="e">TreeExEventArgs</param>
        protected virtual void OnAfterExpand(TreeExEventArgs e)
        {
            if (this.onAfterExpand != null)
            {
                this.onAfterExpand(this, e);
            }
        }

        /// <summary>
        /// 树节点选择后
        /// </summary>
        /// <param name="e">TreeExEventArgs</param>
        protected virtual void OnAfterSelect(TreeExEventArgs e)
        {
            if (this.onAfterSelect != null)
            {
                this.onAfterSelect(this, e);
            }
        }

        /// <summary>
        /// 树节点折叠前
        /// </summary>
        /// <param name="e">TreeExCancelEventArgs</param>
        protected virtual void OnBeforeCollapse(TreeExCancelEventArgs e)
        {
            // The cancel flag set by handlers is left for the calling node to read from e after
            // this returns.
            if (this.onBeforeCollapse != null)
            {
                this.onBeforeCollapse(this, e);
            }
        }

        /// <summary>
        /// 树节点展开前
        /// </summary>
        /// <param name="e">TreeExCancelEventArgs</param>
        protected virtual void OnBeforeExpand(TreeExCancelEventArgs e)
        {
            if (this.onBeforeExpand != null)
            {
                this.onBeforeExpand(this, e);
            }
        }

        /// <summary>
        /// 停止在控件的工作区的指定点上的光标
        /// </summary>
        /// <param name="e">空</param>
        protected override void OnMouseHover(EventArgs e)
        { }

        /// <summary>
        /// 光标离开作用区
        /// </summary>
        /// <param name="e">空</param>
        protected override void OnMouseLeave(EventArgs e)
        { }

        /// <summary>
        /// 节点鼠标单击
        /// </summary>
        /// <param name="e">TreeNodeExMouseClickEventArgs</param>
        protected virtual void OnNodeMouseClick(TreeNodeExMouseClickEventArgs e)
        {
            // Selection is updated before the click handlers run, so AfterSelect fires first and
            // click handlers already see the new SelectedNode.
            this.SelectedNode = e.Node;
            if (this.onNodeMouseClick != null)
            {
                this.onNodeMouseClick(this, e);
            }
        }

        /// <summary>
        /// 节点鼠标双击
        /// </summary>
        /// <param name="e">TreeNodeExMouseClickEventArgs</param>
        protected virtual void OnNodeMouseDoubleClick(TreeNodeExMouseClickEventArgs e)
        {
            // A double click reselects the node the same way; the setter ignores it when the node
            // is already selected.
            this.SelectedNode = e.Node;
            if (this.onNodeMouseDoubleClick != null)
            {
                this.onNodeMouseDoubleClick(this, e);
            }
        }

        /// <summary>
        /// 节点头像鼠标移入
        /// </summary>
        /// <param name="e">TreeExEventArgs</param>
        protected virtual void OnNodePhotoMouseEnter(TreeExEventArgs e)
        {
            if (this.onNodePhotoMouseEnter != null)
            {
                this.onNodePhotoMouseEnter(this, e);
            }
        }

        /// <summary>
        /// 节点头像鼠标移出
        /// </summary>
        /// <param name="e">TreeExEventArgs</param>
        protected virtual void OnNodePhotoMouseLeave(TreeExEventArgs e)
        {
            if (this.onNodePhotoMouseLeave != null)
            {
                this.onNodePhotoMouseLeave(this, e);
            }
        }

        #endregion
    }
}
