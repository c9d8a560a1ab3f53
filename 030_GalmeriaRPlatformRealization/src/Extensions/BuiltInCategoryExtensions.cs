/*
 * Converts a Revit built-in category into the platform's element id by using the enum's integer
 * value.
 */
using Autodesk.Revit.DB;
using Galmeria.RBim.RPlatform.General;

namespace Galmeria.RPlatform.Realization.Extensions
{
    public static class BuiltInCategoryExtensions
    {
        public static RevitElementId ToRevitElementId(this BuiltInCategory category)
        {
            return new RevitElementId((int)category);
        }
    }
}
