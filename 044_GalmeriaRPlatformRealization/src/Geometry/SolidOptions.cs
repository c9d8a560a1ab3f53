/*
 * Holds a Revit SolidOptions object behind the ISolidOptions interface so factory methods can cast
 * back to it and pass it to Revit geometry creation.
 */
using Autodesk.Revit.DB;
using Galmeria.RBim.RPlatform.Geometry;
using Galmeria.RPlatform.Realization.Extensions;

namespace Galmeria.RPlatform.Realization.Geometry
{
    internal sealed class SolidOptions : ISolidOptions
    {
        public SolidOptions(global::Autodesk.Revit.DB.SolidOptions revitSolidOptions)
        {
            Guard.ThrowIf.Argument.IsNull(revitSolidOptions, nameof(revitSolidOptions));

            RevitSolidOptions = revitSolidOptions;
        }

        public global::Autodesk.Revit.DB.SolidOptions RevitSolidOptions { get; }
    }
}
