/*
 * Keeps view types in a private ArrayList and passes indexing, counting, enumeration, adding and
 * removing straight through to it. FindByType scans the entries in insertion order and returns the
 * first one whose Object is the given Type, or null if none is.
 */
using System;
using System.Collections;
using Galmeria.Studio.Tree;

namespace Galmeria.Studio.Solution
{
    internal class ViewTypeList : IViewTypes
    {
        public IViewType this[int index]
        {
            // An index out of range throws from ArrayList, while the as cast yields null for a
            // non-IViewType element.
            get { return _List[index] as IViewType; }
        }

        public int Count
        {
            get { return _List.Count; }
        }

        public IEnumerator GetEnumerator()
        {
            return _List.GetEnumerator();
        }

        public bool Contains(IViewType viewType)
        {
            return _List.Contains(viewType);
        }

        public ViewType FindByType(Type type)
        {
            foreach (ViewType viewType in this)
            {
                if (viewType.Object == type)
                    return viewType;
            }
            return null;
        }

        public int Add(IViewType item)
        {
            // Returns the index ArrayList assigned, and duplicates are accepted.
            return _List.Add(item);
        }

        public void Remove(IViewType item)
        {
            // Only the first equal entry is removed, and an absent item is ignored.
            _List.Remove(item);
        }

        public void Clear()
        {
            _List.Clear();
        }

        private ArrayList _List = new ArrayList(); 
    }
}
