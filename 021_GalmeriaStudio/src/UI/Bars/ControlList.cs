/*
 * List-backed collection of a bar's command controls, kept in insertion order until Sort reorders
 * them by Index.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using Galmeria.Studio.Core;

namespace Galmeria.Studio.UI.Bars
{
    class ControlList : IControls
    {
        private  List<ICommandControl> _List = new List<ICommandControl>();

        #region IControls Members

        public int Count
        {
            get { return _List.Count; }
        }

        /// <summary>
        /// Read-only; an out-of-range index throws from the list.
        /// </summary>
        public ICommandControl this[int index]
        {
            get { return _List[index]; }
        }

        public IEnumerator GetEnumerator()
        {
            return _List.GetEnumerator();
        }

        #endregion

        #region Public Methods

        /// <summary>
        /// Appends without checking for duplicates or null.
        /// </summary>
        public void Add(ICommandControl control)
        {
            _List.Add(control);
        }

        public void Remove(ICommandControl control)
        {
            _List.Remove(control);
        }

        /// <summary>
        /// Sorts ascending by Index; for example, indexes 3, 1, 2 become 1, 2, 3. List.Sort is not
        /// stable, so controls with equal Index may end up in any relative order.
        /// </summary>
        public void Sort()
        {
            _List.Sort(delegate(ICommandControl c1, ICommandControl c2)
            {
                if (c1.Index < c2.Index)
                {
                    return -1;
                }
                if (c1.Index > c2.Index)
                {
                    return 1;
                }
                return 0;
            });
        }

        #endregion
    }
}
