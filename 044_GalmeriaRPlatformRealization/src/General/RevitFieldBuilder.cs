/*
 * Wraps a Revit extensible-storage FieldBuilder used while defining a schema field.
 */
using Autodesk.Revit.DB;
using Autodesk.Revit.DB.ExtensibleStorage;
using Galmeria.RBim.RPlatform.General;

namespace Galmeria.RPlatform.Realization.General
{
    internal sealed class RevitFieldBuilder : IRevitFieldBuilder
    {
        public RevitFieldBuilder(FieldBuilder fieldBuilder)
        {
            FieldBuilder = fieldBuilder;
        }

        private FieldBuilder FieldBuilder { get; }

        public IRevitFieldBuilder SetDocumentation(string documentation)
        {
            // Returns a new wrapper around the builder Revit returns, so calls can be chained.
            return new RevitFieldBuilder(FieldBuilder.SetDocumentation(documentation));
        }

        public void SetUnitType(RevitUnitType unitType)
        {
            // Numeric enum cast from the platform unit type; unlike SetDocumentation this returns
            // nothing, so it ends a chain.
            FieldBuilder.SetUnitType((UnitType)unitType);
        }
    }
}
