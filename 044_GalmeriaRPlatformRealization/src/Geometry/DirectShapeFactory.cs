/*
 * Creates, recognises and wraps Revit DirectShape elements for the platform by unwrapping
 * documents and elements to their Revit counterparts.
 */
namespace Galmeria.RPlatform.Realization.Geometry
{
	using Autodesk.Revit.DB;
	using Galmeria.RPlatform.Realization.Extensions;
	using Galmeria.RPlatform.Realization.General;
	using RBim.RPlatform.Geometry;
	using RBim.RPlatform.General;

	public sealed class DirectShapeFactory : IDirectShapeFactory
	{
		public IDirectShape CreateElement(IRevitDocument document, RevitElementId categoryId)
		{
			Guard.ThrowIf.Argument.IsNull(document, nameof(document));
			Guard.ThrowIf.Argument.IsNull(categoryId, nameof(categoryId));
			// The active add-in's GUID string is passed as the application id, and an empty string
			// as the application data id.
			var addInId = ((RevitApplication) document.Application).Application.ActiveAddInId.GetGUID().ToString();
			return new DirectShape(Autodesk.Revit.DB.DirectShape.CreateElement(((RevitDocument) document).Document,
				categoryId.ToRevitId(), addInId, string.Empty));
		}

		public bool IsSuitable(IRevitElement revitElement)
		{
			Guard.ThrowIf.Argument.IsNull(revitElement, nameof(revitElement));

			return ((RevitElement) revitElement).Element is Autodesk.Revit.DB.DirectShape;
		}

		public IDirectShape Get(IRevitElement revitElement)
		{
			Guard.ThrowIf.Argument.IsNull(revitElement, nameof(revitElement));

			// Call IsSuitable first, because the cast throws for an element that is not a
			// DirectShape.
			return new DirectShape((Autodesk.Revit.DB.DirectShape) ((RevitElement) revitElement).Element);
		}
	}
}
