namespace Galmeria.ExpressionEvaluator.CommonFunctions;

using Galmeria.ExpressionEvaluator.CommonFunctions.Resources;
using Galmeria.Localization;

/// <summary>
/// Represents the function that allows to convert enum to string.
/// </summary>
/// <typeparam name="T"> The type of enum value.</typeparam>
public sealed class EnumToStringFunction<T> :
    ICustomFunction<T, string>
    where T : struct, Enum
{
    public string Name => nameof(Galmeria.ExpressionEvaluator.CommonFunctions.EnumToStringFunction<T>.ToString);

    public string Description => Strings.EnumToStringDescription;

    /// <summary>
    /// Returns the localized name of the value. A new converter is created on each call.
    /// </summary>
    public string Evaluate(ExpressionEvaluationContext evaluationContext, T @enum) =>
        new ConcurrentLocalizedEnumConverter<T>().Convert(@enum);
}
