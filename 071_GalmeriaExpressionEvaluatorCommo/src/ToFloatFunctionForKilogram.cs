using static Guard.ThrowIf;
using Galmeria.Common.InternationalSystemOfUnits;
using Galmeria.Common.InternationalSystemOfUnits.Access;
using Galmeria.ExpressionEvaluator.CommonFunctions.Resources;

namespace Galmeria.ExpressionEvaluator.CommonFunctions;

/// <summary>
/// Функция, приводящая тип Kilogram к типу double.
/// </summary>
[CustomFunction]
public sealed class ToFloatFunctionForKilogram : ICustomFunction<Kilogram, string, double>
{
    /// <inheritdoc />
    public string Name => "ToFloat";

    /// <inheritdoc />
    public string Description => Strings.ToFloatWithParameterDescription("g, kg");

    /// <summary>
    /// Выполняет функцию ExpressionEvaluator.
    /// </summary>
    /// <param name="evaluationContext">Контекст вычисления выражения.</param>
    /// <param name="kilogram">Килограмм.</param>
    /// <param name="dimension">Размерность.</param>
    /// <exception cref="ArgumentNullException">dimension.</exception>
    /// <exception cref="ArgumentException">Incorrect dimension for {typeof(Kilogram)} - {dimension}.</exception>
    /// <returns>
    /// Количество и размерность в формате double.
    /// </returns>
    public double Evaluate(ExpressionEvaluationContext evaluationContext, Kilogram kilogram, string dimension)
    {
        // The unit name must be non-null; the accepted names are g and kg.
        Argument.IsNull(dimension);
        // The kilogram value is converted by the helper; for example 2 kg requested in g would
        // read 2000.
        if (ValueObjectsToDoubleHelper.TryEvaluate(kilogram, dimension, out var result))
        {
            return result;
        }

        // An unrecognised unit name stops evaluation instead of returning a silent default.
        throw new ArgumentException($"Incorrect dimension for {typeof(Kilogram)} - {dimension}");
    }
}
