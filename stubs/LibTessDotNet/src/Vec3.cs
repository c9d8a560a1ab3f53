// Stand-in for LibTessDotNet.Double's Vec3 (no package can be had here): a position of plain doubles.
namespace LibTessDotNet.Double;

public struct Vec3
{
    public double X, Y, Z;

    public Vec3(double x, double y, double z)
    {
        X = x;
        Y = y;
        Z = z;
    }
}
