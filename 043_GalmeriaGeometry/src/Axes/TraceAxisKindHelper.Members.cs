namespace Galmeria.Geometry.Axes;

public static partial class TraceAxisKindHelper
{
    /// <summary>
    /// The axis position at <paramref name="second"/> that matches <paramref name="firstAxisPosition"/> at
    /// <paramref name="first"/>: the same offset across the profile, in the second point's own X and Y axes.
    /// </summary>
    internal static Position3D GetSecondAxisPosition(in ConnectionPointParameters first, in ConnectionPointParameters second,
        Position3D firstAxisPosition)
    {
        var offset = firstAxisPosition - first.Position;
        var firstMatrix = first.Matrix;
        var secondMatrix = second.Matrix;

        return second.Position
               + secondMatrix.XAxis() * offset.DotProduct(firstMatrix.XAxis())
               + secondMatrix.YAxis() * offset.DotProduct(firstMatrix.YAxis());
    }
}
