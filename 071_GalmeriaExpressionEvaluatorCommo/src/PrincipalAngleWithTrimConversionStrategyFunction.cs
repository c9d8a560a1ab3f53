using Galmeria.Common.ValueObjects.Common;
using Galmeria.ExpressionEvaluator.CommonFunctions.Resources;

namespace Galmeria.ExpressionEvaluator.CommonFunctions;

/// <summary>
/// Функция, возвращающая тип Angle, приведенный к PrincipalAngleBase, на основании заданной стратегии конвертации.
/// </summary>
[CustomFunction]
public sealed class PrincipalAngleWithTrimConversionStrategyFunction : ICustomFunction<Angle, PrincipalAngle>
{
    /// <inheritdoc />
    public string Name => "PrincipalAngleWithTrimConversionStrategy";

    /// <inheritdoc />
    public string Description => Strings.PrincipalAngleWithTrimConversionStrategyDescription;

    /// <summary>
    /// Выполняет функцию ExpressionEvaluator.
    /// </summary>
    /// <param name="evaluationContext">Контекст вычисления выражения.</param>
    /// <param name="angle">Угол.</param>
    /// <returns>Тип PrincipalAngle</returns>
    public PrincipalAngle Evaluate(ExpressionEvaluationContext evaluationContext, Angle angle) =>
        angle.ToPrincipalAngle(AngleConversionStrategy.TrimInRange);
}
