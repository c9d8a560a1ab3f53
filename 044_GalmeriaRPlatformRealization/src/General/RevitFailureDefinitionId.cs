/*
 * Wraps a Revit failure definition id behind the platform interface and rejects null at
 * construction, so DefinitionId is non-null once an instance exists.
 */
using Autodesk.Revit.DB;
using Galmeria.RBim.RPlatform.General;

namespace Galmeria.RPlatform.Realization.General
{
    public sealed class RevitFailureDefinitionId : IFailureDefinitionId
    {
        public FailureDefinitionId DefinitionId { get; }

        public RevitFailureDefinitionId(FailureDefinitionId definitionId)
        {
            Guard.ThrowIf.Argument.IsNull(definitionId, nameof(definitionId));

            DefinitionId = definitionId;
        }
    }
}
