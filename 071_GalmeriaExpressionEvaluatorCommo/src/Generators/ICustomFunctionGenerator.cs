using System.Collections.Generic;
using Galmeria.ModelsRepository.DataProvider;

namespace Galmeria.ExpressionEvaluator.CommonFunctions.Generators;

/// <summary>
/// Генератор объектов типа <see cref="ICustomFunction"/>.
/// </summary>
public interface ICustomFunctionGenerator
{
    /// <summary>
    /// Возвращает коллекцию объектов, сгенерированных на основании описаний типов, представленных в виде коллекции объектов типа <see cref="ITypeDefinition"/>.
    /// </summary>
    /// <param name="typeDefinitions">Коллекция объектов типа <see cref="ITypeDefinition"/>.</param>
    IReadOnlyList<ICustomFunction> Generate(IReadOnlyList<ITypeDefinition> typeDefinitions);
}
