/*
 * Defines the linear and logarithmic scale types; EnumAttribute pairs each value with a Russian
 * display label.
 */
using Galmeria.Reflection;

namespace Galmeria.CAE.GraphEditor
{
    [EnumAttribute(ScaleTypes.Linear, "Линейная", ScaleTypes.Logarithmic, "Логарифмическая")]
    public enum ScaleTypes
    {
        Linear,
        Logarithmic
    }
}
