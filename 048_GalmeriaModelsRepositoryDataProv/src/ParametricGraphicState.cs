/*
 * Holds a graphic's connection points by name with its surface area, and compares two such states
 * by value.
 */
using Galmeria.Common.ValueObjects.Common;

namespace Galmeria.ModelsRepository.DataProvider;

/// <summary>
/// The state a parametric graphic was built into: its connection points by name and its surface area.
/// </summary>
public sealed class ParametricGraphicState : IEquatable<ParametricGraphicState>
{
    public ParametricGraphicState(IReadOnlyDictionary<string, ConnectionPointInfo> connectionPoints, Area surfaceArea)
    {
        Guard.ThrowIf.Argument.IsNull(connectionPoints);
        Guard.ThrowIf.Argument.IsNull(surfaceArea);

        ConnectionPoints = connectionPoints;
        SurfaceArea = surfaceArea;
    }

    public IReadOnlyDictionary<string, ConnectionPointInfo> ConnectionPoints { get; }

    public Area SurfaceArea { get; }

    /// <summary>
    /// Equal when the areas match and both dictionaries hold the same names with equal points;
    /// checking the counts first and then looking up every name of this side means neither side can
    /// hold extra names, and dictionary order plays no part.
    /// </summary>
    public bool Equals(ParametricGraphicState? other) =>
        other is not null
        && SurfaceArea.Equals(other.SurfaceArea)
        && ConnectionPoints.Count == other.ConnectionPoints.Count
        && ConnectionPoints.All(pair => other.ConnectionPoints.TryGetValue(pair.Key, out var point) && pair.Value.Equals(point));

    public override bool Equals(object? obj) => obj is ParametricGraphicState other && Equals(other);

    public override int GetHashCode() => HashCode.Combine(SurfaceArea, ConnectionPoints.Count);
}
