/*
 * Holds the studio's document events behind private backing fields. Each Raise method calls the
 * handlers only when at least one is subscribed, so raising with no subscribers does nothing.
 */
using System.ComponentModel;
using Galmeria.Studio.Solution;

namespace Galmeria.Studio.Core.Events
{
	internal class DocumentEvents : IDocumentEvents
	{
		#region IDocumentEvents Members

		private event DocumentHandler _DocumentOpened;
		public event DocumentHandler DocumentOpened
		{
			add { _DocumentOpened += value; }
			remove { _DocumentOpened -= value; }
		}

		public void RaiseDocumentOpened( IDocument doc )
		{
			if( _DocumentOpened != null )
				_DocumentOpened( doc );
		}

		private event DocumentHandler _DocumentSaved;
		public event DocumentHandler DocumentSaved
		{
			add { _DocumentSaved += value; }
			remove { _DocumentSaved -= value; }
		}

		public void RaiseDocumentSaved( IDocument doc )
		{
			if( _DocumentSaved != null )
				_DocumentSaved( doc );
		}

        private event AnyFileDocumentHandler _AnyFileDocumentOpening;
        public event AnyFileDocumentHandler AnyFileDocumentOpening
        {
            add { _AnyFileDocumentOpening += value; }
            remove { _AnyFileDocumentOpening -= value; }
        }

        /// <summary>
        /// The same CancelEventArgs instance goes to every handler, so the caller can read Cancel
        /// after this returns to see whether any handler set it.
        /// </summary>
        public void RaiseAnyFileDocumentOpening(IDocument doc, CancelEventArgs args)
        {
            if (_AnyFileDocumentOpening != null)
                _AnyFileDocumentOpening(doc, args);
        }
		#endregion
	}
}
