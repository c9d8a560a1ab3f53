/*
 * Finds the types marked with ValueTypeConverterAttribute and registers each one per request for
 * the application lifetime scope.
 */
using Galmeria.Core.Container;
using Galmeria.Core.Container.Attributes;
using Galmeria.Core.Container.LifetimeScopes;
using Galmeria.Container;
using Galmeria.Container.Registration;

namespace Galmeria.ExpressionEvaluator.Implementation;
    
/// <summary>
/// Registers all value type converters.
/// </summary>
[CustomRegistrator]
internal sealed class ValueTypeConverterRegistrator : ICustomRegistrator<IApplicationLifetimeTag>
{
    #region ICustomRegistrator implementation

    public IReadOnlyList<IRegistration<IApplicationLifetimeTag>> GetRegistrations(IGalmeriaTypesProvider typesProvider)
    {
        Guard.ThrowIf.Argument.IsNull(typesProvider);

        // Each marked type must pass ThrowIfNotAssignableTo for IValueTypeConverter first. ToList
        // runs the chain now, so the returned list is fixed.
        return typesProvider
            .TypesWithAttribute<ValueTypeConverterAttribute>()
            .ThrowIfNotAssignableTo<IValueTypeConverter>()
            .Select(type => new PerRequestRegistration<IApplicationLifetimeTag>(type))
            .ToList();
    }

    #endregion
}
