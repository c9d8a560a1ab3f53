/*
 * Defines a sort or group field with header and blank-line display flags.
 */
namespace Galmeria.RBim.RPlatform.General {

    public interface IRevitScheduleSortGroupField
    {
        bool ShowHeader { get; set; }
        bool ShowBlankLine { get; set; }
    }
}
