using static Guard.ThrowIf;
using Galmeria.Common.ValueObjects.Common;
using Galmeria.ExpressionEvaluator.CommonFunctions.Resources;
using Galmeria.Geometry;
using Galmeria.ModelsRepository.DataProvider;

namespace Galmeria.ExpressionEvaluator.CommonFunctions;

/// <summary>
/// Функция, возвращающая периметр профиля по ширине и высоте.
/// </summary>
[CustomFunction]
public sealed class PerimeterFunction : ICustomFunction<PipeProfileType, Length, Length, Length>
{
    /// <inheritdoc />
    public string Name => "Perimeter";

    /// <inheritdoc />
    public string Description => Strings.PerimeterDescription;

    /// <summary>
    /// Evaluates the specified evaluation context.
    /// </summary>
    /// <param name="evaluationContext">The evaluation context.</param>
    /// <param name="profileType">Тип профиля.</param>
    /// <param name="width">Ширина.</param>
    /// <param name="height">Высота.</param>
    /// <returns>
    /// Периметр профиля с заданными высотой и шириной.
    /// </returns>
    /// <exception cref="ArgumentNullException">height.</exception>
    /// <exception cref="ArgumentNullException">width.</exception>
    public Length Evaluate(ExpressionEvaluationContext evaluationContext, PipeProfileType profileType, Length width, Length height)
    {
        // Width and height are reference values; both are checked before the calculator runs, so a
        // missing argument fails here with ArgumentNullException rather than inside the perimeter
        // calculation for the given profile type.
        Argument.IsNull(height);
        Argument.IsNull(width);
        // The profile type decides the formula; this function only forwards the validated width
        // and height.
        return PerimeterCalculator.CalculatePerimeter(profileType, width, height);
    }
}
