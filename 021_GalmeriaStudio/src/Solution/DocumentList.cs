/*
 * Ordered document collection backed by an ArrayList.
 */
using System.Collections;

namespace Galmeria.Studio.Solution
{
    internal class DocumentList : IDocuments
    {
        public IDocument this[string name]
        {
            get
            {
                // This is a linear scan using a case-insensitive, current-culture comparison of
                // Name. The first match wins; null is returned when nothing matches.
                foreach (IDocument item in this)
                {
                    if (string.Compare(item.Name, name, true) == 0)
                        return item;
                }
                return null;
            }
          
        }

        #region IDocumentList Members
		IDocument IDocuments.this[int index]
		{
			// The interface indexer uses "as" and yields null for a non-document entry, whereas
			// the public indexer casts and would throw.
			get { return _List[ index ] as IDocument; }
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

        public IDocument this[int index]
        {
            get { return (IDocument)_List[index]; }
            set { _List[index] = value; }
        }

        /// <summary>
        /// Returns the index at which the document was appended.
        /// </summary>
        public int Add(IDocument item)
		{
			return _List.Add(item);
		}

		public void Remove(IDocument item)
		{
			// Removes the first equal entry and does nothing if the document is absent.
			_List.Remove(item);
		}

		public void Clear()
		{
		    _List.Clear();
		}

		private ArrayList _List = new ArrayList();

	
	}
}
