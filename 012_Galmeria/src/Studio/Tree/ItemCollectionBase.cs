/*
 * Keeps each item's parent link in step with its membership. Items that are added or inserted get
 * the owning composite as their parent before the list stores them, and items that are removed
 * lose it.
 */
using System;
using System.Collections.Generic;

namespace Galmeria.Studio.Tree
{
    [Serializable]
    public class ItemCollectionBase<T> : ItemList<T>
        where T : Item
    {

        private IItemComposite _itemComposite;

        public ItemCollectionBase(IItemComposite itemComposite)
        {
            this._itemComposite = itemComposite;
        }

        /// <summary>
        /// 添加之后设置父对象
        /// </summary>
        /// <param name="item"></param>
        public override void Add(T item)
        {
            // The parent is set before base.Add, so handlers of the Add event already see the new
            // parent.
            item._Parent = this._itemComposite;
            base.Add(item);
        }

        /// <summary>
        /// 移除之前，先失去父对象
        /// </summary>
        /// <param name="item"></param>
        /// <returns></returns>
        public override bool Remove(T item)
        {
            // BeforeRemove is raised, or is counted as a batch change, even when the item is not
            // in the list. The base. call runs ItemListBase's version, so an override in a
            // subclass does not run here.
            base.OnChildBeforeRemove(item);
            var oldParent = item._Parent;
            item._Parent = null;
            var result = base.Remove(item);
            if (!result)
            {
                // The removal failed, so the item keeps the parent it had before.
                item._Parent = oldParent;
            }
            return result;
        }

        /// <summary>
        /// 添加之后设置父对象
        /// </summary>
        /// <param name="index"></param>
        /// <param name="item"></param>
        public override void Insert(int index, T item)
        {
            item._Parent = this._itemComposite;
            base.Insert(index, item);
        }
    }
}
