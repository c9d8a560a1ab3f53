using System;
using Galmeria.ExpressionEvaluator.CommonFunctions.ValueTypeConverters;

namespace Galmeria.ExpressionEvaluator.CommonFunctions.Generators;

/// <summary>
/// Атрибут, используемый для указания того, что класс является генератором объектов типа <see cref="IValueTypeConverter"/>.
/// </summary>
[AttributeUsage(AttributeTargets.Class, Inherited = false)]
internal sealed class ValueTypeConverterGeneratorAttribute : Attribute
{
}
