using static Guard.ThrowIf;
using Galmeria.Common.ValueObjects.Common;
using Galmeria.ExpressionEvaluator.CommonFunctions.Resources;

namespace Galmeria.ExpressionEvaluator.CommonFunctions;

/// <summary>
/// Функция, приводящая тип PrincipalAngle к типу double.
/// </summary>
[CustomFunction]
public sealed class ToFloatFunctionForPrincipalAngle : ICustomFunction<PrincipalAngle, string, double>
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
    /// <exception cref="ArgumentException">Incorrect dimension for {typeof(PrincipalAngle)} - {dimension}.</exception>
    /// <returns>
    /// Количество и размерность в формате double.
    /// </returns>
    public double Evaluate(ExpressionEvaluationContext evaluationContext, PrincipalAngle angle, string dimension)
    {
        // The unit name must be non-null; the accepted names are rad and deg, the same as for
        // Angle.
        Argument.IsNull(dimension);
        // The principal angle goes to its own helper overload; its range is whatever the
        // PrincipalAngle type keeps.
        if (ValueObjectsToDoubleHelper.TryEvaluate(angle, dimension, out double result))
        {
            return result;
        }

        // An unrecognised unit name stops evaluation instead of returning a silent default.
        throw new ArgumentException($"Incorrect dimension for {typeof(PrincipalAngle)} - {dimension}");
    }
}
