// Stand-in for LibTessDotNet.Double's ContourVertex (no package can be had here): one point of a contour, and of the output.
namespace LibTessDotNet.Double;

public struct ContourVertex
{
    public Vec3 Position;
}
