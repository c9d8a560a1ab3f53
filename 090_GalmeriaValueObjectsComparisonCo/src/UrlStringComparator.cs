/*
 * Evaluates equality, containment and prefix/suffix operators on UrlString values; equality uses
 * UrlString.Equals, while the text operators compare the Url strings with ordinal, case-sensitive
 * matching.
 */
using Galmeria.Core.Container.Attributes;
using Galmeria.Core.Container.LifetimeScopes;
using Galmeria.ModelsRepository.DataProvider;
using Galmeria.Collections.WriteProtected.Constant.List;
using Guard;

namespace Galmeria.ValueObjectsComparison.Comparators;

[InstancePerRequest(typeof(IApplicationLifetimeTag))]
internal sealed class UrlStringComparator: ValueObjectComparatorBase<CommonValueObjects.UrlString>
{
    protected override bool EqualsTo(CommonValueObjects.UrlString left, CommonValueObjects.UrlString right)
    {
        ThrowIf.Argument.IsNull(right);
        ThrowIf.Argument.IsNull(left);
        // Equality is left to the value object's own Equals instead of comparing the Url text
        // here.
        return left.Equals(right);
    }

    protected override bool Contains(CommonValueObjects.UrlString left, CommonValueObjects.UrlString right)
    {
        ThrowIf.Argument.IsNull(right);
        ThrowIf.Argument.IsNull(left);
        // Matching is on raw Url text, so case counts: a Url containing "/Docs/" does not contain
        // "/docs/", and an empty right Url is found in any left Url.
        return left.Url.Contains(right.Url, StringComparison.Ordinal);
    }

    protected override bool StartsWith(CommonValueObjects.UrlString left, CommonValueObjects.UrlString right)
    {
        ThrowIf.Argument.IsNull(right);
        ThrowIf.Argument.IsNull(left);
        // A left Url passes when its text begins with the whole right Url, character for
        // character.
        return left.Url.StartsWith(right.Url, StringComparison.Ordinal);
    }

    protected override bool EndsWith(CommonValueObjects.UrlString left, CommonValueObjects.UrlString right)
    {
        ThrowIf.Argument.IsNull(right);
        ThrowIf.Argument.IsNull(left);
        // The same ordinal rule applies to suffixes, so a trailing slash on one side and not the
        // other makes the test fail.
        return left.Url.EndsWith(right.Url, StringComparison.Ordinal);
    }

    /// <inheritdoc />
    public override ConstantList<ComparisonOperator> SupportedOperators { get; } =
        SupportedOperatorsProvider.GetSupportedOperators(ComparisonOperatorsGroup.Equatable | ComparisonOperatorsGroup.Containable | ComparisonOperatorsGroup.ExactPlaceContainable);
}
