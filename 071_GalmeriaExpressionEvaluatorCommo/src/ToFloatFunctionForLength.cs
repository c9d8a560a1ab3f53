using static Guard.ThrowIf;
using Galmeria.Common.ValueObjects.Common;
using Galmeria.ExpressionEvaluator.CommonFunctions.Resources;

namespace Galmeria.ExpressionEvaluator.CommonFunctions;

/// <summary>
/// Функция, приводящая тип Length к типу double.
/// </summary>
[CustomFunction]
public sealed class ToFloatFunctionForLength : ICustomFunction<Length, string, double>
{
    /// <inheritdoc />
    public string Name => "ToFloat";

    /// <inheritdoc />
    public string Description => Strings.ToFloatWithParameterDescription("mm, m");

    /// <summary>
    /// Выполняет функцию ExpressionEvaluator.
    /// </summary>
    /// <param name="evaluationContext">Контекст вычисления выражения.</param>
    /// <param name="length">Длина.</param>
    /// <param name="dimension">Размерность.</param>
    /// <exception cref="ArgumentNullException">length.</exception>
    /// <exception cref="ArgumentNullException">dimension.</exception>
    /// <exception cref="ArgumentException">Incorrect dimension for {typeof(Length)} - {dimension}.</exception>
    /// <returns>
    /// Количество и размерность в формате double.
    /// </returns>
    public double Evaluate(ExpressionEvaluationContext evaluationContext, Length length, string dimension)
    {
        // Length is a reference value here, unlike the other ToFloat variants, so it is
        // null-checked along with the unit name.
        Argument.IsNull(length);
        Argument.IsNull(dimension);
        // Converted via its meter value, so mm and m behave exactly as for Meter and Distance.
        if (ValueObjectsToDoubleHelper.TryEvaluate(length.Meter, dimension, out var result))
        {
            return result;
        }

        // An unknown unit name stops evaluation instead of returning a silent default.
        throw new ArgumentException($"Incorrect dimension for {typeof(Length)} - {dimension}");
    }
}
