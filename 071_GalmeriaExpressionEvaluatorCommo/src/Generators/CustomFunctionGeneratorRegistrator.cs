/*
 * Makes each class marked with CustomFunctionGeneratorAttribute resolvable from the container
 * under the IApplicationLifetimeTag scope. The types provider supplies the marked types, they are
 * checked against ICustomFunctionGenerator, and each becomes a PerRequestRegistration.
 */
using System.Collections.Generic;
using System.Linq;
using Galmeria.Container;
using Galmeria.Core.Container;
using Galmeria.Core.Container.Attributes;
using Galmeria.Core.Container.LifetimeScopes;
using Galmeria.Container.Registration;

namespace Galmeria.ExpressionEvaluator.CommonFunctions.Generators;

/// <summary>
/// Регистратор генераторов пользовательских функций.
/// </summary>
[CustomRegistrator]
internal sealed class CustomFunctionGeneratorRegistrator
    : ICustomRegistrator<IApplicationLifetimeTag>
{
    /// <inheritdoc/>
    public IReadOnlyList<IRegistration<IApplicationLifetimeTag>> GetRegistrations(IGalmeriaTypesProvider typesProvider)
    {
        Guard.ThrowIf.Argument.IsNull(typesProvider);
        // The assignability check sits before the projection, so a marked class is checked against
        // ICustomFunctionGenerator before any registration is built.
        return typesProvider
            .TypesWithAttribute<CustomFunctionGeneratorAttribute>()
            .ThrowIfNotAssignableTo<ICustomFunctionGenerator>()
            .Select(type => new PerRequestRegistration<IApplicationLifetimeTag>(type))
            .ToList();
    }
}
