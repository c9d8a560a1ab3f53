/*
 * Creates direct-shape elements in a document under a category id, and tests or wraps existing
 * elements.
 */
using Galmeria.RBim.RPlatform.General;

namespace Galmeria.RBim.RPlatform.Geometry
{
	public interface IDirectShapeFactory
	{
		IDirectShape CreateElement(IRevitDocument document, RevitElementId categoryId);
		bool IsSuitable(IRevitElement revitElement);
		IDirectShape Get(IRevitElement revitElement);
	}
}
