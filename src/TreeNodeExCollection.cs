/*
 * Exposes a node's children as a non-generic IList of TreeNodeEx items. Reads such as Count,
 * IndexOf, the indexer and enumeration use the owner's Child list. Changes go through the owner's
 * Add, Insert and Clear, or through the node's own Remove. The object overloads check the type and
 * pass to the TreeNodeEx ones, throwing ArgumentException for anything else.
 */
using System;
using System.Collections;
using System.Windows.Forms;

namespace AlvaLix.WinFormControl
{
    public class TreeNodeExCollection : IList
    {
        private TreeNodeEx owner;
        /// <summary>
        /// Internal, so only code in this assembly creates a collection for a given owner.
        /// </summary>
        internal TreeNodeExCollection(TreeNodeEx owner)
        {
            this.owner = owner;
        }
        /// <summary>
        /// 复制
        /// </summary>
        /// <param name="destArray"></param>
        /// <param name="index"></param>
        public void CopyTo(Array destArray, int index)
        {
            // Copies a snapshot of Child into destArray from index onward; with no children
            // nothing is copied and destArray is left as it was.
            if (owner.Child.Count > 0)
                Array.Copy(owner.Child.ToArray(), 0, destArray, index, owner.Child.Count);
        }
        /// <summary>
        /// 计数
        /// </summary>
        public int Count
        {
            get { return this.owner.Child.Count; }
        }
        /// <summary>
        /// 是否同步
        /// </summary>
        public bool IsSynchronized
        {
            // Not synchronized: callers that share the tree between threads lock SyncRoot, which is
            // the owner's child list.
            get { return false; }
        }
        /// <summary>
        /// SyncRoot
        /// </summary>
        public object SyncRoot
        {
            get { return this.owner.Child; }
        }
        /// <summary>
        /// 获取枚举数
        /// </summary>
        /// <returns>获取枚举数</returns>
        public IEnumerator GetEnumerator()
        {
            return this.owner.Child.GetEnumerator();
        }
        /// <summary>
        /// 添加树节点
        /// </summary>
        /// <param name="value">树节点</param>
        /// <returns>索引</returns>
        public int Add(TreeNodeEx value)
        {
            // Returns whatever the owner's Add returns, which IList callers take as the new item's
            // index.
            return this.owner.Add(value);
        }
        /// <summary>
        /// 清空子树
        /// </summary>
        public void Clear()
        {
            this.owner.Clear();
        }
        /// <summary>
        /// 是否包含某节点
        /// </summary>
        /// <param name="value">某节点</param>
        /// <returns>是否包含某个节点</returns>
        public bool Contains(TreeNodeEx value)
        {
            // IndexOf gives -1 when the node is not a child, so any other result means it is
            // present.
            return !(IndexOf(value) == -1);
        }
        /// <summary>
        /// 某节点位置
        /// </summary>
        /// <param name="value">某节点</param>
        /// <returns>某节点位置</returns>
        public int IndexOf(TreeNodeEx value)
        {
            return this.owner.Child.IndexOf(value);
        }
        /// <summary>
        /// 插入某节点
        /// </summary>
        /// <param name="index">位置</param>
        /// <param name="value">节点</param>
        public void Insert(int index, TreeNodeEx value)
        {
            this.owner.Insert(index, value);
        }
        /// <summary>
        /// IsFixedSize
        /// </summary>
        public bool IsFixedSize
        {
            // The list grows and shrinks through the owner, so it is neither fixed in size nor
            // read-only.
            get { return false; }
        }
        /// <summary>
        /// IsReadOnly
        /// </summary>
        public bool IsReadOnly
        {
            get { return false; }
        }
        /// <summary>
        /// 移除某节点
        /// </summary>
        /// <param name="value">某节点</param>
        public void Remove(TreeNodeEx value)
        {
            // A null node is ignored; otherwise the node removes itself instead of the list being
            // edited here.
            if (value != null)
                value.Remove();
        }
        /// <summary>
        /// 移除某位置节点
        /// </summary>
        /// <param name="index">位置</param>
        public void RemoveAt(int index)
        {
            // Looks the node up through the owner's Nodes, not Child, before removing it.
            TreeNodeEx treeNode = this.owner.Nodes[index];
            if (treeNode != null)
               treeNode.Remove();
        }
        /// <summary>
        /// 索引访问
        /// </summary>
        public virtual TreeNodeEx this[int index]
        {
            get 
            {
                // Valid indexes run from 0 to Count - 1; any other index throws before Child is
                // read.
                if (index < 0 || index >= this.owner.Child.Count)
                    throw new ArgumentOutOfRangeException("index");
                return this.owner.Child[index];
            }
            set
            {
                if (index < 0 || index >= this.owner.Child.Count)
                    throw new ArgumentOutOfRangeException("index");

                // The node in the slot leaves the tree and the new node takes its place.
                this.owner.Child[index].Remove();
                // Inserting at the freed index puts the new node in the old one's place; with
                // three children, setting [2] removes the last one and inserts at 2, the end of
                // the two that remain.
                this.owner.Insert(index, value);
            }

        }
        public int Add(object value)
        {
            // The is test is false for null as well, so null throws ArgumentException in every
            // object overload.
            if (!(value is TreeNodeEx))
                throw new ArgumentException();
            return Add((TreeNodeEx)value);
        }
        public bool Contains(object value)
        {
            if (!(value is TreeNodeEx))
                throw new ArgumentException();
            return Contains((TreeNodeEx)value);
        }
        public int IndexOf(object value)
        {
            if (!(value is TreeNodeEx))
                throw new ArgumentException();
            return IndexOf((TreeNodeEx)value);
        }
        public void Insert(int index, object value)
        {
            if (!(value is TreeNodeEx))
                throw new ArgumentException();
            Insert(index, (TreeNodeEx)value);
        }
        public void Remove(object value)
        {
            if (!(value is TreeNodeEx))
                throw new ArgumentException();
            Remove((TreeNodeEx)value);
        }

        object IList.this[int index]
        {
            get { return this[index]; }
            // This is a cast, not a type test: a value that is not a TreeNodeEx throws
            // InvalidCastException, while null passes through to the typed setter.
            set { this[index] = (TreeNodeEx)value; }
        }

        /// <summary>
        /// TreeNodeEx数组集合添加
        /// </summary>
        /// <param name="nodes">节点数组</param>
        public void AddRange(TreeNodeEx[] nodes)
        {
            // A null array adds nothing; otherwise nodes are added one by one in array order.
            if (nodes != null)
            {
                foreach (TreeNodeEx node in nodes)
                {
                    this.owner.Add(node);
                }
            }
        }
        /// <summary>
        /// 对象数组集合添加
        /// </summary>
        /// <param name="nodes">对象数组</param>
        public void AddRange(object[] nodes)
        {
            if (nodes != null)
            {
                // The foreach casts each element to TreeNodeEx, so an element of another type
                // throws InvalidCastException, and nodes already added stay added.
                foreach (TreeNodeEx node in nodes)
                {
                    this.owner.Add(node);
                }
            }
        }
    }
}
