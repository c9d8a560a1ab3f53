/*
 * Base geometry contract that resolves its graphic style category id within a document.
 */
using Galmeria.RBim.RPlatform.General;

namespace Galmeria.RBim.RPlatform.Geometry
{
	public interface IGeometryObject
	{
		RevitElementId GetGraphicStyleCategory(IRevitDocument document);
	}
}
