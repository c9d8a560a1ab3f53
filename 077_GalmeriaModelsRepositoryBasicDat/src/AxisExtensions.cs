/*
 * Tests whether an axis is linear, which holds exactly when the axis has two interpolation points.
 */
using Galmeria.ModelsRepository.DataProvider;
using Galmeria.Extensions;
using Guard;
using Galmeria.Common.ValueObjects.Common;


namespace Galmeria.ModelsRepository.BasicData;

public static class AxisExtensions
{
    public static bool IsLinear(this IAxis axis)
    {
        ThrowIf.Argument.IsNull(axis, nameof(axis));

        return axis.InterpolationPoints.Count == 2;
    }
}
