/*
 * Declares the predefined Axis family facade, bound to a fixed family id and compared by
 * AxisEqualityComparer. Each property maps through FamilyProperty to a parameter of the same name
 * in the Axis group.
 */
using Galmeria.ModelsRepository.BasicData.FacadeComparers;
using Galmeria.ModelsRepository.PredefinedFamilies;
using Galmeria.Common.ValueObjects.Common;

namespace Galmeria.ModelsRepository.BasicData;

[PredefinedFamily("{0962A548-9ADA-49C0-82E2-CD09C386FC48}", "Axis")]
[FacadeComparer(typeof(AxisEqualityComparer))]
public interface IAxis : IDrawable, IPredefinedFamilyFacade, ISingleFamilyFacade
{
    [FamilyProperty(nameof(TraceSegmentInterpolation), "TraceSegmentInterpolation", "Axis")]
    TraceSegmentInterpolation TraceSegmentInterpolation { get; }

    /// <summary>
    /// Interpolation points come as a read-only list of 3D positions next to the interpolation
    /// mode.
    /// </summary>
    [FamilyProperty(nameof(InterpolationPoints), "InterpolationPoints", "Axis")]
    IReadOnlyList<Position3D> InterpolationPoints { get; }

    /// <summary>
    /// Begin and end offsets are Distance values rather than lengths.
    /// </summary>
    [FamilyProperty(nameof(BeginOffset), "BeginOffset", "Axis")]
    Distance BeginOffset { get; }

    [FamilyProperty(nameof(EndOffset), "EndOffset", "Axis")]
    Distance EndOffset { get; }
}
