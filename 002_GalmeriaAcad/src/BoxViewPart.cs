
namespace Galmeria.Acad
{
    /// <summary>
    /// 3D view part describing a box of sizes X, Y and Z around a centre point.
    /// </summary>
    public class BoxViewPart:ViewPart
    {
        private readonly Point3d _center; 
        private readonly double _x;
        private readonly double _y;
        private readonly double _z;

        public Point3d Center
        {
            get { return _center; }
        }

        public double X
        {
            get { return _x; }
        }

        public double Y
        {
            get { return _y; }
        }

        public double Z
        {
            get { return _z; }
        }

        /// <summary>
        /// Создает 3D элемент - параллелипипед
        /// </summary>
        /// <param name="center">Центр параллелипида</param>
        /// <param name="x">Размер по X</param>
        /// <param name="y">Размер по Y</param>
        /// <param name="z">Размер по Z</param>
        /// <param name="rotate3DByUgo">Поворачивать вместе с 3D УГО</param>
        /// <param name="xRot">Угол поворота по оси X</param>
        /// <param name="yRot">Угол поворота по оси Y</param>
        /// <param name="zRot">Угол поворота по оси Z</param>
        public  BoxViewPart(Point3d center, double x, double y, double z, bool rotate3DByUgo = true, double xRot = 0, double yRot = 0, double zRot = 0)
            : base(rotate3DByUgo, xRot,yRot,zRot, "")
        {
            // Only sizes and centre are stored here; rotation and layer are kept by the base
            // class, and the layer name passed is empty.
            _center = center;
            _x = x;
            _y = y;
            _z = z;
        }

        /// <summary>
        /// Forwards the box together with the rotation angles from the base class to the wrapper;
        /// the wrapper builds the geometry.
        /// </summary>
        public override void SetViewPart(IWsWoWrapper woWrap)
        {
            woWrap.AddBoxView(_center, _x, _y, _z, Is3DRotateByUgo, AlphaRot, BetaRot, GammaRot, LayerName);
        }
    }
}
