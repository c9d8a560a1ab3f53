/*
 * Wraps a Revit ScheduleSortGroupField and passes its header and blank-line settings straight
 * through.
 */
using Autodesk.Revit.DB;
using Galmeria.RBim.RPlatform.General;
using Guard;

namespace Galmeria.RPlatform.Realization.General
{
    public sealed class RevitScheduleSortGroupField : IRevitScheduleSortGroupField
    {
        /// <summary>
        /// RevitScheduleDefinition.AddSortGroupField reads this to pass the Revit object on.
        /// </summary>
        public ScheduleSortGroupField Field { get; }

        public RevitScheduleSortGroupField(ScheduleSortGroupField field)
        {

            Field = field;
        }

        public bool ShowHeader
        {
            get => Field.ShowHeader;
            set => Field.ShowHeader = value;
        }

        public bool ShowBlankLine
        {
            get => Field.ShowBlankLine;
            set => Field.ShowBlankLine = value;
        }
    }
}
