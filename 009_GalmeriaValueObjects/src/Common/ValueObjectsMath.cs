/*
 * Picks the smaller or larger of two quantities of the same derived type by comparing their SI
 * values, after rejecting null arguments through the guard helpers.
 */
using JetBrains.Annotations;

namespace Galmeria.ValueObjects.Common
{
    // ReSharper disable once UnusedType.Global
    [PublicAPI]
    public static class ValueObjectsMath
    {
        [Pure]
        public static T Min<T>(T first, T second)
            where T : ValueInInternationalSystemOfUnits
        {
            Guard.ThrowIf.Argument.IsNull(first, nameof(first));
            Guard.ThrowIf.Argument.IsNull(second, nameof(second));

            // Ties go to first: with both values at 2.0, the first instance is returned.
            return first.ValueInSI <= second.ValueInSI ? first : second;
        }

        [Pure]
        public static T Max<T>(T first, T second)
            where T : ValueInInternationalSystemOfUnits
        {
            Guard.ThrowIf.Argument.IsNull(first, nameof(first));
            Guard.ThrowIf.Argument.IsNull(second, nameof(second));

            // Equal SI values also return first, so with a tie Min and Max hand back the same
            // instance.
            return first.ValueInSI >= second.ValueInSI ? first : second;
        }
    }
}
