/*
 * Turns a lambda that selects a property on a family facade into a DataValueFieldId by reading an
 * attribute on the selected member and taking its PropertyId. Predefined and multiple facades read
 * FamilyPropertyAttribute; custom facades read CustomFamilyPropertyAttribute. All three methods go
 * through GetFieldId, which accepts only a member access as the lambda body.
 */
using System.Linq.Expressions;
using System.Reflection;

using Galmeria.Core.Container.Attributes;
using Galmeria.Core.Container.LifetimeScopes;
using Galmeria.ModelsRepository.DataProvider;
using Galmeria.ModelsRepository.PredefinedFamilies;
using Galmeria.ModelsRepository.Services;

namespace Galmeria.ModelsRepository.Implementation.Services;

[InstancePerMatchingLifetimeScope(typeof(IApplicationLifetimeTag))]
internal sealed class ConcurrentFamilyFacadeFieldIdProvider : IConcurrentFamilyFacadeFieldIdProvider
{
    public DataValueFieldId FromPredefinedFacade<TFacade, TProperty>(Expression<Func<TFacade, TProperty>> accessor)
        where TFacade : IPredefinedFamilyFacade
    {
        Guard.ThrowIf.Argument.IsNull(accessor);

        var fieldId = GetFieldId<TFacade, TProperty, FamilyPropertyAttribute>(accessor);

        // Only the attribute's PropertyId is used to build the result.
        return new DataValueFieldId(fieldId.PropertyId);
    }

    public DataValueFieldId FromMultipleFacade<TFacade, TProperty>(Expression<Func<TFacade, TProperty>> accessor)
        where TFacade : IMultipleFamilyFacade
    {
        Guard.ThrowIf.Argument.IsNull(accessor);

        var fieldId = GetFieldId<TFacade, TProperty, FamilyPropertyAttribute>(accessor);

        return new DataValueFieldId(fieldId.PropertyId);
    }

    public DataValueFieldId FromCustomFacade<TFacade, TProperty>(Expression<Func<TFacade, TProperty>> accessor)
        where TFacade : ICustomFamilyFacade
    {
        Guard.ThrowIf.Argument.IsNull(accessor);

        // Custom facades are the one case that looks for CustomFamilyPropertyAttribute, so a
        // custom facade member marked only with FamilyPropertyAttribute fails the lookup.
        var fieldId = GetFieldId<TFacade, TProperty, CustomFamilyPropertyAttribute>(accessor);

        return new DataValueFieldId(fieldId.PropertyId);
    }

    private static TAttribute GetFieldId<TFacade, TProperty, TAttribute>(Expression<Func<TFacade, TProperty>> accessor) where TAttribute : Attribute
    {
        // The body must itself be a MemberExpression such as f => f.Name. A method call, or a
        // boxed body such as f => (object)f.Count, which the compiler wraps in a conversion node,
        // leaves body null, and the guard below then throws.
        var body = accessor.Body as MemberExpression;

        Guard.ThrowIf.Variable.IsNull(body);

        // Returns null when the member carries no such attribute, and GetCustomAttribute throws
        // AmbiguousMatchException when the member carries more than one.
        var propertyAttribute = body.Member.GetCustomAttribute<TAttribute>();

        Guard.ThrowIf.Variable.IsNull(propertyAttribute);

        return propertyAttribute;
    }
}
