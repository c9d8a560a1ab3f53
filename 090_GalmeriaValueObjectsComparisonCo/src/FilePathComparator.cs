/*
 * Compares two FilePath values for equality by delegating to FilePath.Equals after rejecting null
 * on either side; only the Equatable operator group is advertised.
 */
using Galmeria.CommonValueObjects;

namespace Galmeria.ValueObjectsComparison.Comparators;

[InstancePerRequest(typeof(IApplicationLifetimeTag))]
internal sealed class FilePathComparator : ValueObjectComparatorBase<FilePath>
{
    /// <inheritdoc />
    protected override Boolean EqualsTo(FilePath left, FilePath right)
    {
        // Right is checked before left, so when both are null the right-side guard throws first.
        Guard.ThrowIf.Argument.IsNull(right);
        Guard.ThrowIf.Argument.IsNull(left);
        return left.Equals(right);
    }

    /// <inheritdoc />
    public override ConstantList<ComparisonOperator> SupportedOperators { get; } = SupportedOperatorsProvider.GetSupportedOperators(ComparisonOperatorsGroup.Equatable);
}
