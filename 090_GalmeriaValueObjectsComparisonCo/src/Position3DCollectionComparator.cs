/*
 * Compares two lists of Position3D element by element in order, requiring equal counts and
 * non-null lists. Each pair is judged by a private Position3DComparator, so its Meter.Epsilon
 * tolerance applies per element.
 */
using Galmeria.Common.ValueObjects.Common;

namespace Galmeria.ValueObjectsComparison.Comparators;

[InstancePerRequest(typeof(IApplicationLifetimeTag))]
internal sealed class Position3DCollectionComparator : ValueObjectComparatorBase<IReadOnlyList<Position3D>>
{
    /// <summary>
    /// Its own element comparator, created directly rather than resolved from the container.
    /// </summary>
    private readonly Position3DComparator _position3DComparator = new();

    /// <inheritdoc />
    protected override Boolean EqualsTo(IReadOnlyList<Position3D> left, IReadOnlyList<Position3D> right)
    {
        Guard.ThrowIf.Argument.IsNull(right);
        Guard.ThrowIf.Argument.IsNull(left);
        // Different counts fail immediately; two empty lists skip the loop and are equal.
        if (left.Count != right.Count)
        {
            return false;
        }
        for (var i = 0; i < left.Count; i++)
        {
            // Asks the element comparator whether the pair is NotEqual; order matters, so [A, B]
            // and [B, A] differ unless A and B match within tolerance.
            if (_position3DComparator.IsConditionTrue(ComparisonOperator.NotEqual, left[i], right[i]))
            {
                return false;
            }
        }
        // Every pair matched within tolerance.
        return true;
    }

    /// <inheritdoc />
    public override ConstantList<ComparisonOperator> SupportedOperators { get; } = SupportedOperatorsProvider.GetSupportedOperators(ComparisonOperatorsGroup.Equatable);
}
