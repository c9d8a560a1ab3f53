using Galmeria.ExpressionEvaluator.CommonFunctions.Resources;
using Galmeria.Geometry;
using Galmeria.ModelsRepository.DataProvider;
using Guard;
using Galmeria.Common.ValueObjects.Common;

namespace Galmeria.ExpressionEvaluator.CommonFunctions;

/// <summary>
/// Perimeter function
/// </summary>
[CustomFunction]
public sealed class PerimeterFunction : ICustomFunction<PipeProfileType, Length, Length, Length>
{
    /// <summary>
    /// Name of function
    /// </summary>
    public string Name => "Perimeter";

    /// <summary>
    /// Description of function
    /// </summary>
    public string Description => Strings.PerimeterDescription;

    /// <summary>
    /// Calculate perimeter value
    /// </summary>
    /// <param name="evaluationContext">Evaluation context</param>
    /// <param name="profileType">Profile type</param>
    /// <param name="width">Profile width</param>
    /// <param name="height">Profile height</param>
    /// <returns>Length of perimeter</returns>
    public Length Evaluate(
        ExpressionEvaluationContext evaluationContext,
        PipeProfileType profileType,
        Length width,
        Length height)
    {
        // Both dimensions are checked even when the profile shape uses only one of them; the
        // calculator picks the formula based on the profile type.
        Guard.ThrowIf.Argument.IsNull(height, nameof(height));
        Guard.ThrowIf.Argument.IsNull(width, nameof(width));

        // The profile type decides how width and height combine into a perimeter.
        return PerimeterCalculator.CalculatePerimeter(profileType, width, height);
    }
}
