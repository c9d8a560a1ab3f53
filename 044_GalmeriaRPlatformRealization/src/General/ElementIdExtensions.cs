/*
 * Converts a Revit ElementId into the platform RevitElementId by taking its IntegerValue.
 */
using Autodesk.Revit.DB;
using Galmeria.RBim.RPlatform.General;

namespace Galmeria.RPlatform.Realization.General
{
    internal static class ElementIdExtensions
    {
        public static RevitElementId ToGalmeriaId(this ElementId elementId)
        {
            return new RevitElementId(elementId.IntegerValue);
        }
    }
}
