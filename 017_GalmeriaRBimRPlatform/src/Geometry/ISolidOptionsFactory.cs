/*
 * Builds solid options from a material id and a graphics style id.
 */
using Galmeria.RBim.RPlatform.General;

namespace Galmeria.RBim.RPlatform.Geometry
{
	public interface ISolidOptionsFactory
	{
		ISolidOptions Create(RevitElementId materialId, RevitElementId graphicsStyleId);
	}
}
