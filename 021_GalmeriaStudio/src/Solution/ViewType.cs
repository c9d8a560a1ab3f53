/*
 * Describes one kind of view, built from a ViewAttribute and a Type, and keeps a list of document
 * types linked to it. CreateInstance creates the view object by reflection, binds it to a document
 * and records it in that document's Views.
 */
using System;
using Galmeria.Studio.Attributes;

namespace Galmeria.Studio.Solution
{
	/// <summary>
	/// Summary description for ViewType.
	/// </summary>
	class ViewType : ItemType, IViewType
	{
		private DocTypeList _DocTypes = new DocTypeList(null);
		//---------------------------------------------------------------------
		public DocTypeList DocTypes { get{return _DocTypes;} }
		IDocumentTypeCollection IViewType.DocTypes { get{return _DocTypes;} }
		//---------------------------------------------------------------------
		public ViewType( ViewAttribute attribute, Type type ) : 
			base( attribute, type )
		{
		}
		//---------------------------------------------------------------------
		public IView CreateInstance(IDocument document)
		{
			// The type named by Object needs a public parameterless constructor and must implement
			// IView; otherwise view is null here.
			IView view = Object.Assembly.CreateInstance(Object.FullName) as IView;
			view.Create(document);
			// Create runs before the add, so the view is already bound when the document lists it.
			document.Views.Add(view);
			return view;
		}
		//---------------------------------------------------------------------
		protected override IItemObject CreateItem(IItemType type)
		{
			return null;
		}
	}
}
