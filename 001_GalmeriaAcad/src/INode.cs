using Galmeria.Acad;
using Galmeria.Kit;
using Galmeria.Utils;

namespace Galmeria.Acad
{
    /// <summary>
    /// Declares a read-only Position, a settable CadPosition, an int Marker and a Link array.
    /// </summary>
    public interface INode
    {
        Point3d Position { get; }
        Point3d CadPosition { get; set; }
		int Marker { get; set; }
		Link[] Links {get;}
    }
}
