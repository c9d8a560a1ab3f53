/*
 * Defines the layout of a schedule. It adds fields, filters, sort or group fields and an embedded
 * schedule. It lists the schedulable fields and reads fields back by index.
 */
using System.Collections.Generic;

namespace Galmeria.RBim.RPlatform.General {

    public interface IRevitScheduleDefinition
    {
        bool IsItemized { get; set; }
        /// <summary>
        /// A field can be added from a schedulable field, from a built-in parameter id or from a
        /// field type.
        /// </summary>
        IRevitScheduleField AddField(IRevitSchedulableField schedulableField);
        IRevitScheduleField AddField(RevitElementId builtInParameter);
        IRevitScheduleField AddField(RevitScheduleFieldType fieldType);
        IEnumerable<IRevitSchedulableField> GetSchedulableFields();
        IRevitSchedulableField GetSchedulableField(RevitElementId builtInParameter);
        void AddFilter(IRevitScheduleFilter filter);
        void AddSortGroupField(IRevitScheduleSortGroupField field);
        /// <summary>
        /// AddEmbeddedSchedule takes an element id, and EmbeddedDefinition exposes the definition
        /// of the embedded schedule.
        /// </summary>
        void AddEmbeddedSchedule(RevitElementId elementId);
        IRevitScheduleDefinition EmbeddedDefinition { get; }
        IRevitScheduleField GetField(int index);
    }
}
