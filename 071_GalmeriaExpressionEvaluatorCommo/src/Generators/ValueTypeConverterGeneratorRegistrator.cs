using System.Collections.Generic;
using System.Linq;
using Galmeria.Container;
using Galmeria.Core.Container;
using Galmeria.Core.Container.Attributes;
using Galmeria.Core.Container.LifetimeScopes;
using Galmeria.ExpressionEvaluator.CommonFunctions.ValueTypeConverters;
using Galmeria.Container.Registration;

namespace Galmeria.ExpressionEvaluator.CommonFunctions.Generators;

/// <summary>
/// Регистратор генераторов конвертеров типов значений.
/// </summary>
[CustomRegistrator]
internal sealed class ValueTypeConverterGeneratorRegistrator
    : ICustomRegistrator<IApplicationLifetimeTag>
{
    /// <summary>
    /// Создаёт коллекцию объектов, описывающих то, как должны регистрироваться в контейнере генераторы объектов типа <see cref="IValueTypeConverter"/>.
    /// </summary>
    /// <param name="typesProvider">Провайдер типов, предоставляющий те или иные коллекции типов.</param>
    public IReadOnlyList<IRegistration<IApplicationLifetimeTag>> GetRegistrations(IGalmeriaTypesProvider typesProvider)
    {
        Guard.ThrowIf.Argument.IsNull(typesProvider);
        // Only classes carrying the converter generator attribute are picked up, and each must
        // implement the converter generator interface or registration throws. Each gets a
        // per-request registration, so every resolve yields a new instance.
        return typesProvider
            .TypesWithAttribute<ValueTypeConverterGeneratorAttribute>()
            .ThrowIfNotAssignableTo<IValueTypeConverterGenerator>()
            .Select(type => new PerRequestRegistration<IApplicationLifetimeTag>(type))
            .ToList();
    }
}
