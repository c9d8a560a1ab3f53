using Galmeria.Common.InternationalSystemOfUnits;
using Galmeria.Common.InternationalSystemOfUnits.Access;
using Galmeria.ExpressionEvaluator.CommonFunctions.Resources;

namespace Galmeria.ExpressionEvaluator.CommonFunctions;

/// <summary>
/// Функция, возвращающая инициализированный объект радиан.
/// </summary>
[CustomFunction]
public sealed class RadianFunction : ICustomFunction<double, Radian>
{
    /// <inheritdoc />
    public string Name => "Radian";

    /// <inheritdoc />
    public string Description => Strings.RadianDescription;

    /// <summary>
    /// Выполняет функцию ExpressionEvaluator.
    /// </summary>
    /// <param name="evaluationContext">Контекст вычисления выражения.</param>
    /// <param name="value">
    /// Значение угла в радианах., представленное в виде целого числа или числа с плавающей точкой.
    /// </param>
    /// <returns>
    /// Инициализированный объект радиан.
    /// </returns>
    public Radian Evaluate(ExpressionEvaluationContext evaluationContext, double value) =>
        ValueObjectsAccess.Radian.FromRadian(value);
}
