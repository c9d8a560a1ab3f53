/*
 * Marker attribute for classes only; MeansImplicitUse stops marked classes being reported unused.
 */
using JetBrains.Annotations;

namespace Galmeria.ExpressionEvaluator;

[MeansImplicitUse]
[AttributeUsage(AttributeTargets.Class)]
public sealed class ValueTypeConverterAttribute : Attribute
{
}
