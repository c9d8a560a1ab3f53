/*
 * Compares two values of one enum type for equality using the enum's own Equals, and advertises
 * only the Equatable operator group.
 */
namespace Galmeria.ValueObjectsComparison.Comparators;

/// <summary>
/// T is closed at run time by the enum generator, so one instance exists per enum type found in the
/// type definitions.
/// </summary>
internal sealed class EnumComparator<T> : ValueObjectComparatorBase<T>
    where T : struct, Enum
{
    /// <inheritdoc />
    protected override Boolean EqualsTo(T left, T right) => left.Equals(right);

    /// <inheritdoc />
    public override ConstantList<ComparisonOperator> SupportedOperators { get; } = SupportedOperatorsProvider.GetSupportedOperators(ComparisonOperatorsGroup.Equatable);
}
