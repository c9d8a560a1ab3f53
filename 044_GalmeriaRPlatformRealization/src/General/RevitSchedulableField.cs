/*
 * Wraps a Revit schedulable field, rejecting null, and converts its parameter id to a Galmeria id
 * once at construction, keeping the result in ParameterId.
 */
using Autodesk.Revit.DB;
using Galmeria.RBim.RPlatform.General;

namespace Galmeria.RPlatform.Realization.General
{
    internal sealed class RevitSchedulableField : IRevitSchedulableField
    {
        public SchedulableField SchedulableField { get; }

        public RevitElementId ParameterId { get; }

        
        public RevitSchedulableField(SchedulableField schedulableField)
        {
            Guard.ThrowIf.Argument.IsNull(schedulableField, nameof(schedulableField));

            SchedulableField = schedulableField;
            ParameterId = schedulableField.ParameterId.ToGalmeriaId();
        }
    }
}
