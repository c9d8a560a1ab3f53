/*
 * Plane that can give a reference to itself within a document.
 */
using Galmeria.RBim.RPlatform.General;

namespace Galmeria.RBim.RPlatform.Geometry
{
	public interface IPlane
	{
		IElementReference GetReference(IRevitDocument document);
	}
}
