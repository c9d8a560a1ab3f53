using Galmeria.Common.InternationalSystemOfUnits;
using Galmeria.Common.ValueObjects.Common;
using Galmeria.ExpressionEvaluator.CommonFunctions.Resources;

namespace Galmeria.ExpressionEvaluator.CommonFunctions;

/// <summary>
/// Функция, возвращающая инициализированный ситвектор положения 2D по координатам x, y.
/// </summary>
[CustomFunction]
public sealed class Position2DFunction : ICustomFunction<Meter, Meter, Position2D>
{
    /// <inheritdoc />
    public string Name => "Position";

    /// <inheritdoc />
    public string Description => Strings.Position2DDescription;

    /// <summary>
    /// Выполняет функцию ExpressionEvaluator.
    /// </summary>
    /// <param name="evaluationContext">Контекст вычисления выражения.</param>
    /// <param name="x">
    /// Координата X.
    /// Значение в метрах, представленное в виде целого числа или числа с плавающей точкой.
    /// </param>
    /// <param name="y">
    /// Координата Y.
    /// Значение в метрах, представленное в виде целого числа или числа с плавающей точкой.
    /// </param>
    /// <returns>
    /// Инициализированный ситвектор положения.
    /// </returns>
    public Position2D Evaluate(ExpressionEvaluationContext evaluationContext, Meter x, Meter y) =>
        new(x, y);
}
