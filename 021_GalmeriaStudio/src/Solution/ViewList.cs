/*
 * Ordered view collection backed by an ArrayList, used by Browser to mirror its open tabs.
 */
using System.Collections;

namespace Galmeria.Studio.Solution
{
    internal class ViewList : IViews
    {
        #region IViewList Members

        public IView this[int index]
        {
            get { return _List[index] as IView; }
            set { _List[index] = value; }
        }

        public int Count
        {
            get
            {
                return _List.Count;
            }
        }
        #endregion

        #region IEnumerable 成员

		public IEnumerator GetEnumerator()
		{
			return _List.GetEnumerator();
		}
		#endregion

		public bool Contains(IView view)
		{
			// Matching uses the elements' Equals, so the answer depends on how each view defines
			// equality.
			return _List.Contains(view);
		}

		public int Add(IView item)
		{
			return _List.Add(item);
		}

		public void Remove(IView item)
		{
			// Does nothing if the view is absent.
			_List.Remove(item);
		}

		private ArrayList _List = new ArrayList();
	}
}
