/*
 * Declares generation of a runtime Type from a context, custom functions, converters and a
 * conversion method name. It also hands back a context-to-object delegate through creator.
 */
using Galmeria.Collections.WriteProtected.ReadOnly.List;

namespace Galmeria.ExpressionEvaluator.Implementation;

/// <summary>
/// This class represents a thread-safe type builder.
/// </summary>
internal interface IConcurrentTypeBuilder
{
    Type GenerateType(ExpressionEvaluationContext evaluationContext, ReadOnlyList<ICustomFunction> customFunctions, ValueTypeConvertersCollection convertersCollection, string customConversionMethodName, out Func<ExpressionEvaluationContext, object> creator);
}
