/*
 * Builds solid options from a material id and a graphics style id, converting both to Revit
 * element ids and wrapping the resulting Revit options in SolidOptions.
 */
using Galmeria.RBim.RPlatform.Geometry;
using Galmeria.RBim.RPlatform.General;
using Galmeria.RPlatform.Realization.Extensions;
using Guard;

namespace Galmeria.RPlatform.Realization.Geometry
{
	internal sealed class SolidOptionsFactory : ISolidOptionsFactory
	{
		public ISolidOptions Create(RevitElementId materialId, RevitElementId graphicsStyleId)
		{
			Guard.ThrowIf.Argument.IsNull(materialId, nameof(materialId));
			Guard.ThrowIf.Argument.IsNull(graphicsStyleId, nameof(graphicsStyleId));

			return new SolidOptions(new Autodesk.Revit.DB.SolidOptions(materialId.ToRevitId(), graphicsStyleId.ToRevitId()));
		}
	}
}
