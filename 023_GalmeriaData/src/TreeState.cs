/*
 * Lists three tree expansion levels, numbered 0 to 2.
 */
namespace Galmeria.Data
{
    public enum TreeState
    {
        CollapseAll = 0,
        ExpandTable = 1,
        ExpandAll = 2
    }
}
