/*
 * Compares MultilineString values through their underlying Value strings, rejecting null on either
 * side in every method. Equality defers to MultilineString.Equals, while Contains, StartsWith and
 * EndsWith test whether the right text occurs anywhere in, at the start of or at the end of the
 * left text. All three text tests use ordinal, case-sensitive matching, and the Equatable,
 * Containable and ExactPlaceContainable groups are advertised.
 */
using Galmeria.CommonValueObjects;
using System;

namespace Galmeria.ValueObjectsComparison.Comparators;

[InstancePerRequest(typeof(IApplicationLifetimeTag))]
internal sealed class MultilineStringComparator : ValueObjectComparatorBase<MultilineString>
{
    /// <inheritdoc />
    protected override Boolean EqualsTo(MultilineString left, MultilineString right)
    {
        // Right is guarded before left, so with both null the right-side check throws first.
        Guard.ThrowIf.Argument.IsNull(right);
        Guard.ThrowIf.Argument.IsNull(left);
        return left.Equals(right);
    }

    /// <inheritdoc />
    protected override Boolean Contains(MultilineString left, MultilineString right)
    {
        Guard.ThrowIf.Argument.IsNull(right);
        Guard.ThrowIf.Argument.IsNull(left);
        // Ordinal matching compares char by char without culture or case folding: "Line1\nLine2"
        // contains "Line2" but not "line2".
        return left.Value.Contains(right.Value, StringComparison.Ordinal);
    }

    /// <inheritdoc />
    protected override Boolean StartsWith(MultilineString left, MultilineString right)
    {
        Guard.ThrowIf.Argument.IsNull(right);
        Guard.ThrowIf.Argument.IsNull(left);
        // For example, left "abc" starts with "ab" but not with "AB"; an empty right Value always
        // matches, as with string.StartsWith.
        return left.Value.StartsWith(right.Value, StringComparison.Ordinal);
    }

    /// <inheritdoc />
    protected override Boolean EndsWith(MultilineString left, MultilineString right)
    {
        Guard.ThrowIf.Argument.IsNull(right);
        Guard.ThrowIf.Argument.IsNull(left);
        // For example, "report.txt" ends with ".txt" but not with ".TXT"; an empty right Value
        // always matches.
        return left.Value.EndsWith(right.Value, StringComparison.Ordinal);
    }

    /// <inheritdoc />
    public override ConstantList<ComparisonOperator> SupportedOperators { get; } = SupportedOperatorsProvider.GetSupportedOperators(ComparisonOperatorsGroup.Equatable
        | ComparisonOperatorsGroup.Containable
        | ComparisonOperatorsGroup.ExactPlaceContainable);
}
