/*
 * Read-only placement of a device: position and rotation as Point3d values, plus a paper scale.
 */
using Galmeria.Acad;

namespace Galmeria.CAE
{
    public interface ICaeDevice
    {
        Point3d Position { get; }
        Point3d Rotation { get; }
        double PaperScale { get; }
    }
}
