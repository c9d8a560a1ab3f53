/*
 * Extension helpers for ILinearVolume: one checks whether the in and out ends match in shape and
 * size, the other picks the shorter of target and full length.
 */
using Guard;
using Galmeria.Common.ValueObjects.Common;

namespace Galmeria.ModelsRepository.BasicData;

public static class LinearVolumeExtensions
{
    public static bool IsSymmetrical(this ILinearVolume linearVolume)
    {
        ThrowIf.Argument.IsNull(linearVolume);
        // Profiles must match exactly, while width and height may differ by up to Length.Epsilon
        // and still count as symmetrical.
        return linearVolume.InProfile == linearVolume.OutProfile
               && linearVolume.InWidth.Equals(linearVolume.OutWidth, Length.Epsilon)
               && linearVolume.InHeight.Equals(linearVolume.OutHeight, Length.Epsilon);
    }

    public static Distance GetActualLength(this ILinearVolume volume)
    {
        ThrowIf.Argument.IsNull(volume);
        // A tie returns TargetLength; for example, a target of 2 m and a length of 3 m gives 2 m.
        return volume.TargetLength.Meter <= volume.Length.Meter ? volume.TargetLength : volume.Length;
    }
}
