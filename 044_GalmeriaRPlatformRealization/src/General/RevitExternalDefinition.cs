/*
 * Holds a Revit external parameter definition so it can pass through platform code as an
 * IRevitExternalDefinition; the value is stored as given, with no null check.
 */
using Autodesk.Revit.DB;
using Galmeria.RBim.RPlatform.General;

namespace Galmeria.RPlatform.Realization.General
{
    public sealed class RevitExternalDefinition : IRevitExternalDefinition
    {
        public ExternalDefinition ExternalDefinition { get; }

        public RevitExternalDefinition(ExternalDefinition externalDefinition)
        {
            ExternalDefinition = externalDefinition;
        }
    }
}
