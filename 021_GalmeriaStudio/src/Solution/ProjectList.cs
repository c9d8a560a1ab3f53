/*
 * Ordered, list-backed collection of projects exposed through IProjects, with Add, Remove and
 * Clear for internal callers. Items keep insertion order, and duplicates are accepted because
 * nothing checks for them. Both enumerators hand out the underlying list's enumerator.
 */
using System.Collections.Generic;

using Galmeria.Studio.Core;
using Galmeria.Studio.Reflection;

namespace Galmeria.Studio.Solution
{
    internal  sealed class ProjectList : IProjects, IEnumerable<IProject>
    {
        private List<IProject> _List = new List<IProject>();


        #region IProjects Members

        public int Count
        {
            get
            {
                return _List.Count;
            }
        }

        public IProject this[string name]
        {
            get
            {
                return null;
            }
            set
            {
            }
        }

        /// <summary>
        /// Passes straight to the list, so an index outside 0 to Count-1 throws
        /// ArgumentOutOfRangeException.
        /// </summary>
        public IProject this[int index]
        {
            get
            {
                return _List[index];
            }
            set
            {
                _List[index] = value;
            }
        }

        IEnumerator<IProject> System.Collections.Generic.IEnumerable<IProject>.GetEnumerator()
        {
            return _List.GetEnumerator();
        }


        public System.Collections.IEnumerator GetEnumerator()
        {
            return _List.GetEnumerator();
        }

        #endregion

        #region Internal methods

        /// <summary>
        /// Returns the new item's index, which is the count minus one after appending; for example,
        /// adding to a two-item list returns 2.
        /// </summary>
        public int Add(IProject item)
        {
            _List.Add(item);
            return _List.Count - 1;
        }

        /// <summary>
        /// Removes only the first equal item; an item that is not present is ignored.
        /// </summary>
        public void Remove(IProject item)
        {
            _List.Remove(item);
        }

        public void Clear()
        {
            _List.Clear();
        }

        #endregion
    }
}
