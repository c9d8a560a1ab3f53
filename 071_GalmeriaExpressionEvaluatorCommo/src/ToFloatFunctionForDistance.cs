using static Guard.ThrowIf;
using Galmeria.Common.ValueObjects.Common;
using Galmeria.ExpressionEvaluator.CommonFunctions.Resources;

namespace Galmeria.ExpressionEvaluator.CommonFunctions;

/// <summary>
/// Функция, приводящая тип Distance к типу double.
/// </summary>
[CustomFunction]
public sealed class ToFloatFunctionForDistance : ICustomFunction<Distance, string, double>
{
    /// <inheritdoc />
    public string Name => "ToFloat";

    /// <inheritdoc />
    public string Description => Strings.ToFloatWithParameterDescription("mm, m");

    /// <summary>
    /// Выполняет функцию ExpressionEvaluator.
    /// </summary>
    /// <param name="evaluationContext">Контекст вычисления выражения.</param>
    /// <param name="distance">Расстояние.</param>
    /// <param name="dimension">Размерность.</param>
    /// <exception cref="ArgumentNullException">dimension.</exception>
    /// <exception cref="ArgumentException">Incorrect dimension for {typeof(Distance)} - {dimension}.</exception>
    /// <returns>
    /// Количество и размерность в формате double.
    /// </returns>
    public double Evaluate(ExpressionEvaluationContext evaluationContext, Distance distance, string dimension)
    {
        Argument.IsNull(dimension);
        // The distance is converted through its meter value, so it accepts the same units as a
        // plain length in meters.
        if (ValueObjectsToDoubleHelper.TryEvaluate(distance.Meter, dimension, out double result))
        {
            return result;
        }

        // An unknown unit name stops evaluation instead of returning a silent default.
        throw new ArgumentException($"Incorrect dimension for {typeof(Distance)} - {dimension}");
    }
}
