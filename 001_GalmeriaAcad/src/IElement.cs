/*
 * Declares two settable centers, Center and Center3D, a double HMounting and a bool flag.
 */
using Galmeria.Kit;
using Galmeria.Acad;
using Galmeria.Utils;

namespace Galmeria.Acad
{
    public interface IElement
    {
        Point3d Center { get; set; }
		Point3d Center3D { get; set; }
		double HMounting { get; set; }
		bool ModifierBehaivior { get; set; }
    }
}
