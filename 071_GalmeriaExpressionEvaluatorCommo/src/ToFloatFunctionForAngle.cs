using static Guard.ThrowIf;
using Galmeria.Common.ValueObjects.Common;
using Galmeria.ExpressionEvaluator.CommonFunctions.Resources;

namespace Galmeria.ExpressionEvaluator.CommonFunctions;

/// <summary>
/// Функция, приводящая тип Angle к типу double.
/// </summary>
[CustomFunction]
public sealed class ToFloatFunctionForAngle : ICustomFunction<Angle, string, double>
{
    /// <inheritdoc />
    public string Name => "ToFloat";

    /// <inheritdoc />
    public string Description => Strings.ToFloatWithParameterDescription("rad, deg");

    /// <summary>
    /// Выполняет функцию ExpressionEvaluator.
    /// </summary>
    /// <param name="evaluationContext">Контекст вычисления выражения.</param>
    /// <param name="angle">Угол.</param>
    /// <param name="dimension">Размерность.</param>
    /// <exception cref="ArgumentNullException">dimension.</exception>
    /// <exception cref="ArgumentException">Incorrect dimension for {typeof(Angle)} - {dimension}.</exception>
    /// <returns>
    /// Количество и размерность в формате double.
    /// </returns>
    public double Evaluate(ExpressionEvaluationContext evaluationContext, Angle angle, string dimension)
    {
        // The unit name must be non-null; the accepted names are rad and deg.
        Argument.IsNull(dimension);
        // The angle is passed as is, with no reduction to a principal range, so values beyond a
        // full turn stay unchanged.
        if (ValueObjectsToDoubleHelper.TryEvaluate(angle, dimension, out double result))
        {
            return result;
        }

        // Any other unit name, including a different letter case not handled by the helper, ends
        // in this exception.
        throw new ArgumentException($"Incorrect dimension for {typeof(Angle)} - {dimension}");
    }
}
