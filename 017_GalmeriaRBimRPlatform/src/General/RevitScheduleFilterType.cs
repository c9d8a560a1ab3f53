/*
 * Enumerates schedule filter conditions: comparisons, text matches and global-parameter
 * association. Invalid is 0, so default values read as Invalid.
 */
namespace Galmeria.RBim.RPlatform.General
{
    public enum RevitScheduleFilterType
    {
        Invalid,
        HasParameter,
        Equal,
        NotEqual,
        GreaterThan,
        GreaterThanOrEqual,
        LessThan,
        LessThanOrEqual,
        Contains,
        NotContains,
        BeginsWith,
        EndsWith,
        NotEndsWith,
        IsAssociatedWithGlobalParameter,
        IsNotAssociatedWithGlobalParameter
    }
}
