/*
 * Holds a Revit SolidOptions so the solid builders can pass it back to Revit when they create
 * geometry.
 */
using Galmeria.RBim.RPlatform.Geometry;
using Guard;
using SolidOptionsImplementation = Autodesk.Revit.DB.SolidOptions;

namespace Galmeria.RPlatform.Realization.Geometry
{
	internal sealed class SolidOptions : ISolidOptions
	{
		public SolidOptionsImplementation RevitSolidOptions { get; }

		public SolidOptions(SolidOptionsImplementation revitSolidOptions)
		{
			Guard.ThrowIf.Argument.IsNull(revitSolidOptions, nameof(revitSolidOptions));
			RevitSolidOptions = revitSolidOptions;
		}
	}
}
