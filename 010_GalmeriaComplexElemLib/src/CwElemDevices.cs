/*
 * Lists the numeric type ids of the complex elements. Several values match UgoType ids shown
 * elsewhere, for example 100000 for the rectangle, 100010 for the corner profile, 100013 for the
 * X-shaped tube joint and 100018 for the symbol element.
 */
namespace Galmeria.ComplexElemLib
{
    public enum CwElemDevices
    {
        Rectangle = 100000,
        Trapeze = 100001,
        Triple = 100002,
        Cross = 100003,
        Bend = 100004,
        Star = 100005,
        Branch = 100006,
        Star3d = 100007,
        Tube = 100008,
        Profile = 100009,
        Bend3dProfile = 100010,
        Bend3dTube = 100011,
        Cross3dProfile = 100012,
        Cross3dTube = 100013,
        Triple3dTube = 100014,
        Triple3dProfile = 100015,
        TestComplex = 100016,
        BlockRef = 100017,
        TraceUgoElement = 100018,
        UgoComplex = 100019,
        ReportTable = 100020
    }
}
