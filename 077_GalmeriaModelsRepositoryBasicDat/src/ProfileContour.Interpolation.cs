using Galmeria.Common.ValueObjects.Common;

namespace Galmeria.ModelsRepository.BasicData;

public sealed partial class ProfileContour
{
    /// <summary>
    /// The begin point and the points that split the side from begin to end into segmentsCount
    /// equal segments; end itself is left out, since it begins the next side. Fewer than two
    /// segments give the begin point alone.
    /// </summary>
    private static IEnumerable<Position3D> InterpolateForRectProfile(
        Position3D begin,
        Position3D end,
        int segmentsCount)
    {
        yield return begin;

        for (int i = 1; i < segmentsCount; i++)
        {
            double t = (double)i / segmentsCount;
            yield return begin * (1 - t) + end * t;
        }
    }
}
