using Galmeria.Common.InternationalSystemOfUnits;
using Galmeria.Common.ValueObjects.Common;
using Galmeria.ExpressionEvaluator.CommonFunctions.Resources;

namespace Galmeria.ExpressionEvaluator.CommonFunctions;

/// <summary>
/// Функция, возвращающая инициализированный ситвектор положения 3D по координатам x, y, z.
/// </summary>
[CustomFunction]
public sealed class Position3DFunction : ICustomFunction<Meter, Meter, Meter, Position3D>
{
    /// <inheritdoc />
    public string Name => "Position";

    /// <inheritdoc />
    public string Description => Strings.Position3DDescription;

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
    /// <param name="z">
    /// Координата Z.
    /// Значение в метрах, представленное в виде целого числа или числа с плавающей точкой.
    /// </param>
    /// <returns>
    /// Инициализированный ситвектор положения.
    /// </returns>
    public Position3D Evaluate(ExpressionEvaluationContext evaluationContext, Meter x, Meter y, Meter z) =>
        new(x, y, z);
}
