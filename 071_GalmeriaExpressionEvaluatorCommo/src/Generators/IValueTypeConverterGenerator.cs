using System.Collections.Generic;
using Galmeria.ModelsRepository.DataProvider;

namespace Galmeria.ExpressionEvaluator.CommonFunctions.Generators;

/// <summary>
/// Генератор объектов типа <see cref="IValueTypeConverter"/>.
/// </summary>
public interface IValueTypeConverterGenerator
{
    /// <summary>
    /// Возвращает коллекцию объектов, сгенерированных на основании описаний типов, представленных в виде коллекции объектов типа <see cref="ITypeDefinition"/>.
    /// </summary>
    /// <param name="typeDefinitions">Коллекция объектов типа <see cref="ITypeDefinition"/>.</param>
    IReadOnlyList<IValueTypeConverter> Generate(IReadOnlyList<ITypeDefinition> typeDefinitions);
}
