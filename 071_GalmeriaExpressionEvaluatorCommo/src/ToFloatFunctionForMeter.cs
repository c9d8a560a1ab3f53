using static Guard.ThrowIf;
using Galmeria.Common.InternationalSystemOfUnits;
using Galmeria.Common.InternationalSystemOfUnits.Access;
using Galmeria.ExpressionEvaluator.CommonFunctions.Resources;

namespace Galmeria.ExpressionEvaluator.CommonFunctions;

/// <summary>
/// Функция, приводящая тип Meter к типу double.
/// </summary>
[CustomFunction]
public sealed class ToFloatFunctionForMeter : ICustomFunction<Meter, string, double>
{
    /// <inheritdoc />
    public string Name => "ToFloat";

    /// <inheritdoc />
    public string Description => Strings.ToFloatWithParameterDescription("mm, m");

    /// <summary>
    /// Выполняет функцию ExpressionEvaluator.
    /// </summary>
    /// <param name="evaluationContext">Контекст вычисления выражения.</param>
    /// <param name="meter">Длина в метрах.</param>
    /// <param name="dimension">Размерность.</param>
    /// <exception cref="ArgumentNullException">dimension.</exception>
    /// <exception cref="ArgumentException">Incorrect dimension for {typeof(Meter)} - {dimension}.</exception>
    /// <returns>
    /// Количество и размерность в формате double.
    /// </returns>
    public double Evaluate(ExpressionEvaluationContext evaluationContext, Meter meter, string dimension)
    {
        // The unit name must be non-null; the accepted names are those the description lists, mm
        // and m.
        Argument.IsNull(dimension);
        if (ValueObjectsToDoubleHelper.TryEvaluate(meter, dimension, out double result))
        {
            return result;
        }

        // Any unit the helper does not recognise ends the evaluation with an exception rather than
        // returning a default number.
        throw new ArgumentException($"Incorrect dimension for {typeof(Meter)} - {dimension}");
    }
}
