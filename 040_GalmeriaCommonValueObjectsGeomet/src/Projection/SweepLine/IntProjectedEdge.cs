/*
 * An immutable segment between two integer points, with an untyped link back to its source edge
 * and a reversal flag. A zero-length edge counts as both vertical and horizontal.
 */
namespace Galmeria.Common.ValueObjects.Geometry.Projection.SweepLine;

public sealed class IntProjectedEdge
{
    public IntProjectedEdge(IntVector2 start, IntVector2 end, object? originalEdge = null, bool reverted = false)
    {
        Start = start;
        End = end;
        OriginalEdge = originalEdge;
        Reverted = reverted;
    }

    public IntVector2 Start { get; }
    public IntVector2 End { get; }
    public object? OriginalEdge { get; }
    public bool Reverted { get; }

    public bool IsVertical => Start.X == End.X;
    public bool IsHorizontal => Start.Y == End.Y;
}
