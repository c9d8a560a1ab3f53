/*
 * Wraps a Revit ScheduleDefinition so callers can set itemization and add fields, filters,
 * sort/group fields and embedded schedules through the platform interfaces. Interface objects that
 * come in are cast back to their concrete wrappers to reach the Revit objects they hold. Each
 * Revit object that goes out is wrapped anew. Schedulable fields are looked up by parameter id
 * through a dictionary that is filled on the first lookup and kept for this wrapper's lifetime.
 */
using System.Linq;
using Autodesk.Revit.DB;
using Guard;
using System.Collections.Generic;
using Galmeria.Extensions;
using Galmeria.RBim.RPlatform.General;
using Galmeria.RPlatform.Realization.Extensions;

namespace Galmeria.RPlatform.Realization.General
{
    internal sealed class RevitScheduleDefinition : IRevitScheduleDefinition
    {
        private ScheduleDefinition Definition { get; }

        public RevitScheduleDefinition(ScheduleDefinition scheduleDefinition)
        {
            Guard.ThrowIf.Argument.IsNull(scheduleDefinition, nameof(scheduleDefinition));

            Definition = scheduleDefinition;
        }

        public bool IsItemized
        {
            get => Definition.IsItemized;
            set => Definition.IsItemized = value;
        }

        public IRevitScheduleField AddField(IRevitSchedulableField schedulableField)
        {
            Guard.ThrowIf.Argument.IsNull(schedulableField, nameof(schedulableField));

            // The argument must be a RevitSchedulableField; any other implementation fails the
            // cast.
            return new RevitScheduleField(Definition.AddField(((RevitSchedulableField)schedulableField).SchedulableField));
        }

        public IRevitScheduleField AddField(RevitElementId builtInParameter)
        {
            // The id is resolved through the cached lookup first, so an id with no schedulable
            // field throws before anything is added.
            return AddField(GetSchedulableField(builtInParameter));
        }

        public IRevitScheduleField AddField(RevitScheduleFieldType fieldType)
        {
            return new RevitScheduleField(Definition.AddField((ScheduleFieldType)fieldType));
        }

        public IEnumerable<IRevitSchedulableField> GetSchedulableFields()
        {
            return Definition.GetSchedulableFields().Select(x => new RevitSchedulableField(x));
        }

        private Dictionary<RevitElementId, IRevitSchedulableField> _fieldCache;

        public IRevitSchedulableField GetSchedulableField(RevitElementId builtInParameter)
        {
            // The cache is filled once, keyed by each field's ParameterId; a later field with the
            // same id replaces an earlier one.
            if (_fieldCache == null)
            {
                _fieldCache = new Dictionary<RevitElementId, IRevitSchedulableField>();
                GetSchedulableFields()
                    .ForEach(sf => _fieldCache[sf.ParameterId] = sf);
            }

            // The dictionary indexer throws KeyNotFoundException when no schedulable field has
            // this id.
            return _fieldCache[builtInParameter];
        }

        public void AddFilter(IRevitScheduleFilter filter)
        {
            Definition.AddFilter(((RevitScheduleFilter)filter).Filter);
        }

        public void AddSortGroupField(IRevitScheduleSortGroupField field)
        {
            Definition.AddSortGroupField(((RevitScheduleSortGroupField)field).Field);
        }

        /// <summary>
        /// Each read builds a new wrapper with its own empty field cache.
        /// </summary>
        public IRevitScheduleDefinition EmbeddedDefinition => new RevitScheduleDefinition(Definition.EmbeddedDefinition);

        public void AddEmbeddedSchedule(RevitElementId elementId)
        {
            Definition.AddEmbeddedSchedule(elementId.ToRevitId());
        }

        public IRevitScheduleField GetField(int index)
        {
            return new RevitScheduleField(Definition.GetField(index));
        }
    }
}
