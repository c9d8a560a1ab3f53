/*
 * Evaluates equality, containment and prefix/suffix operators on strings, all with ordinal,
 * case-sensitive comparison, so culture never changes a result and "Abc" does not equal "abc".
 */
using Galmeria.Core.Container.Attributes;
using Galmeria.Core.Container.LifetimeScopes;
using Galmeria.ModelsRepository.DataProvider;
using Galmeria.Collections.WriteProtected.Constant.List;
using Guard;

namespace Galmeria.ValueObjectsComparison.Comparators;

[InstancePerRequest(typeof(IApplicationLifetimeTag))]
internal sealed class StringComparator: ValueObjectComparatorBase<string>
{
    protected override bool EqualsTo(string left, string right)
    {
        ThrowIf.Argument.IsNull(right);
        ThrowIf.Argument.IsNull(left);
        // Ordinal equality compares the characters exactly; two empty strings are equal.
        return string.Equals(left, right, StringComparison.Ordinal);
    }

    protected override bool Contains(string left, string right)
    {
        ThrowIf.Argument.IsNull(right);
        ThrowIf.Argument.IsNull(left);
        // With ordinal matching an empty right string is found in every left string, so Contains
        // returns true for it.
        return left.Contains(right, StringComparison.Ordinal);
    }

    protected override bool StartsWith(string left, string right)
    {
        ThrowIf.Argument.IsNull(right);
        ThrowIf.Argument.IsNull(left);
        // For example, left "report.txt" starts with "rep" but not "Rep"; an empty right string
        // always passes.
        return left.StartsWith(right, StringComparison.Ordinal);
    }

    protected override bool EndsWith(string left, string right)
    {
        ThrowIf.Argument.IsNull(right);
        ThrowIf.Argument.IsNull(left);
        // Left "report.txt" ends with ".txt"; the base negates this result for DoesNotEndWith when
        // that operator is supported.
        return left.EndsWith(right, StringComparison.Ordinal);
    }

    /// <inheritdoc />
    public override ConstantList<ComparisonOperator> SupportedOperators { get; } =
        SupportedOperatorsProvider.GetSupportedOperators(ComparisonOperatorsGroup.Equatable | ComparisonOperatorsGroup.Containable | ComparisonOperatorsGroup.ExactPlaceContainable);
}
