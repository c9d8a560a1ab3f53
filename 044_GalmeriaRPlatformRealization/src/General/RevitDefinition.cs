using Autodesk.Revit.DB;
using Galmeria.RBim.RPlatform.General;

namespace Galmeria.RPlatform.Realization.General
{
    /// <summary>
    /// Wraps a parameter definition; only built-in (internal) definitions have a built-in parameter id.
    /// </summary>
    internal sealed class RevitDefinition : IRevitDefinition
    {
        public RevitDefinition(Definition definition)
        {
            Guard.ThrowIf.Argument.IsNull(definition, nameof(definition));

            Definition = definition;
        }

        public Definition Definition { get; }

        public RevitElementId BuiltInParameterId => Definition is InternalDefinition internalDefinition
            ? new RevitElementId((int)internalDefinition.BuiltInParameter)
            : RevitElementId.Invalid;
    }
}
