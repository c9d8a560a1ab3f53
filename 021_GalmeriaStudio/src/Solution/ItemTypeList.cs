/*
 * Adds a lookup by System.Type to a typed adapter over an item composite, returning the first
 * entry whose Object matches.
 */
using System;
using Galmeria.Studio.Tree;

namespace Galmeria.Studio.Solution
{
    internal class ItemTypeList<T, K> : ItemCollectionAdapter2<T, IItemType, K>, IItemTypes<K>
        where T : ItemType, K
        where K : class, IItemType
    {
        public ItemTypeList(IItemComposite itemComposite)
            : base(itemComposite)
        {
        }

        public K this[Type type]
        {
            get
            {
                foreach (K itemType in this)
                {
                    // This compares Type references; when no entry matches, the indexer returns
                    // null rather than throwing.
                    if (itemType.Object == type)
                        return itemType;
                }
                return null;
            }
        }
    }
}
