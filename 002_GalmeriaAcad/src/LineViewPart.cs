/*
 * A 3D view part that draws one line segment between two points, with an optional center and
 * rotation, by passing its stored values to the wrapper's AddLineView.
 */
using Galmeria.Kit;

using Galmeria.Studio.Forms;
using Galmeria.Studio.Tree;

using Galmeria.Studio.UnitTest;

using Studio.Kit.WPF;

using System.Windows.Forms;

namespace Galmeria.Acad
{
    public class LineViewPart : ViewPart
    {
        public LineViewPart(Point3d pnt1, Point3d pnt2, Point3d center,
            bool rotate3DByUgo = true, double xRot = 0.0, double yRot = 0.0, double zRot = 0.0)
            : base(rotate3DByUgo, xRot, yRot, zRot, "")
        {
            _point1 = pnt1;
            _center = center;
            _point2 = pnt2;
        }

        public LineViewPart(Point3d pnt1, Point3d pnt2,
            bool rotate3DByUgo = true, double xRot = 0.0, double yRot = 0.0, double zRot = 0.0)
            : base(rotate3DByUgo, xRot, yRot, zRot, "")
        {
            // Without a center argument, _center keeps its default Point3d value.
            _point1 = pnt1;
            _point2 = pnt2;
        }

        public Point3d Center { get { return _center; } }
        public Point3d Point1 { get { return _point1; } }
        public Point3d Point2 { get { return _point2; } }

        public override void SetViewPart(IWsWoWrapper woWrap)
        {
            // Rotation flags, angles and the layer name come from the ViewPart base.
            woWrap.AddLineView(_point1, _point2, _center,
                Is3DRotateByUgo, AlphaRot, BetaRot, GammaRot, LayerName);
        }

        Point3d _center;
        Point3d _point1;
        Point3d _point2;
    }
}
