namespace Galmeria.Geometry.Axes;

/// <summary>
/// Kinds of fittings joining route parts.
/// </summary>
public enum JointElementType
{
    Reducer,
    Elbow,
    Cross,
    Tee
}
