/*
 * Defines a schedulable field, identified by a parameter id, that
 * IRevitScheduleDefinition.AddField takes.
 */
namespace Galmeria.RBim.RPlatform.General {
    
    public interface IRevitSchedulableField {
        RevitElementId ParameterId { get; }
    }
}
