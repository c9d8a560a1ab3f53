/*
 * Registers a custom function named Area that turns a pipe profile type, a width and a height into
 * an Area value by handing all three to AreaCalculator.CalculateArea.
 */
using Galmeria.Common.ValueObjects.Common;
using Galmeria.Geometry;
using Galmeria.ModelsRepository.DataProvider;
using Galmeria.ExpressionEvaluator.CommonFunctions.Resources;

namespace Galmeria.ExpressionEvaluator.CommonFunctions;

/// <summary>
/// Пользовательская функция, вычиляющая площадь.
/// </summary>
[CustomFunction]
public sealed class AreaFunction
    : ICustomFunction<PipeProfileType, Length, Length, Area>
{
    /// <inheritdoc/>
    public string Name
    {
        get => "Area";
    }

    /// <inheritdoc/>
    public string Description
    {
        get => Strings.AreaDescription;
    }

    /// <inheritdoc/>
    public Area Evaluate(
        ExpressionEvaluationContext evaluationContext,
        PipeProfileType profileType,
        Length width,
        Length height)
    {
        // Height is checked before width, so when both are null the reported argument is height;
        // profileType is passed on unchecked.
        Guard.ThrowIf.Argument.IsNull(height);
        Guard.ThrowIf.Argument.IsNull(width);
        return AreaCalculator.CalculateArea(profileType, width, height);
    }
}
