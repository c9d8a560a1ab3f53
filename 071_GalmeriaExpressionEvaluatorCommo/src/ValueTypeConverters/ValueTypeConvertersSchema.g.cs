using System.Collections.Generic;
using Galmeria.Core.Container.Attributes;
using Galmeria.Core.Container.LifetimeScopes;
using Galmeria.ExpressionEvaluator.CommonFunctions.Generators;
using Galmeria.ModelsRepository.DataProvider;

namespace Galmeria.ExpressionEvaluator.CommonFunctions.ValueTypeConverters;

/// <summary>
///     Value type converters schema for ExpressionEvaluation.CommonFunctions.
/// </summary>
[InstancePerRequest(typeof(IApplicationLifetimeTag))]
internal sealed class ValueTypeConvertersSchema : IValueTypeConvertersSchema
{
    public ValueTypeConvertersSchema(IReadOnlyList<IValueTypeConverter> valueTypeConverters,
        IReadOnlyList<IValueTypeConverterGenerator> generators,
        IConcurrentEditableTypeDefinitionProvider typeDefinitionProvider)
    {
        Guard.ThrowIf.Argument.IsNull(typeDefinitionProvider);
        Guard.ThrowIf.Argument.IsNull(generators);
        Guard.ThrowIf.Argument.IsNull(valueTypeConverters);

        var candidates = new List<IValueTypeConverter>(valueTypeConverters);

        foreach (IValueTypeConverterGenerator generator in generators)
        {
            candidates.AddRange(generator.Generate(typeDefinitionProvider.TypeDefinitions));
        }

        Converters = candidates;
    }

    public IReadOnlyList<IValueTypeConverter> Converters { get; }
}
