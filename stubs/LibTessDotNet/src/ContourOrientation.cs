// Stand-in for LibTessDotNet.Double's ContourOrientation (no package can be had here).
namespace LibTessDotNet.Double;

/// <summary>
/// How AddContour orients a contour. The library counts orientation with y pointing down, so Clockwise keeps
/// (or makes) a contour whose usual y-up signed area in the XY plane is positive: 043 pairs it with counter-clockwise points.
/// </summary>
public enum ContourOrientation
{
    Original,
    Clockwise,
    CounterClockwise
}
