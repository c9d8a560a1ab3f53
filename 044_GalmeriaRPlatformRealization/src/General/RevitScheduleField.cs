/*
 * Wraps a Revit ScheduleField, passing heading, column widths and visibility straight through to
 * it and unwrapping format options on the way in.
 */
using Guard;
using Autodesk.Revit.DB;
using Galmeria.RBim.RPlatform.General;

namespace Galmeria.RPlatform.Realization.General
{
    internal sealed class RevitScheduleField : IRevitScheduleField
    {
        private ScheduleField Field { get; }

        public RevitScheduleField(ScheduleField scheduleField)
        {
            Guard.ThrowIf.Argument.IsNull(scheduleField, nameof(scheduleField));

            Field = scheduleField;
            // The id is wrapped once here and keeps that value, while the other properties read
            // the Revit field on each access.
            FieldId = new RevitScheduleFieldId(scheduleField.FieldId);
        }

        public IRevitScheduleFieldId FieldId { get; }

        public string ColumnHeading
        {
            get => Field.ColumnHeading;
            set => Field.ColumnHeading = value;
        }

        public double GridColumnWidth
        {
            get => Field.GridColumnWidth;
            set => Field.GridColumnWidth = value;
        }

        public double SheetColumnWidth
        {
            get => Field.SheetColumnWidth;
            set => Field.SheetColumnWidth = value;
        }

        public bool IsHidden
        {
            get => Field.IsHidden;
            set => Field.IsHidden = value;
        }

        /// <summary>
        /// Read through GetName on every access rather than stored.
        /// </summary>
        public string Name => Field.GetName();

        /// <summary>
        /// Returns a copy of the field's current FormatOptions, so edits
        /// to it apply only after SetFormatOptions.
        /// </summary>
        public IRevitFormatOptions GetFormatOptions()
        {
            return new RevitFormatOptions(Field.GetFormatOptions());
        }

        public void SetFormatOptions(IRevitFormatOptions options)
        {
            // Only a RevitFormatOptions works here, because the cast reaches its inner
            // FormatOptions; options taken from GetFormatOptions take effect through this call.
            Field.SetFormatOptions(((RevitFormatOptions)options).FormatOptions);
        }
    }
}
