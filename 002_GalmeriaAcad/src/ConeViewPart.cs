
namespace Galmeria.Acad
{
    /// <summary>
    /// 3D view part for a cone whose radius changes from radius1 at Z=0 to radius2 at Z=height;
    /// equal radii give a cylinder.
    /// </summary>
    public class ConeViewPart:ViewPart
    {
        private readonly Point3d _center;
        private readonly double _radius1;
        private readonly double _radius2;
        private readonly double _height;

        public Point3d Center
        {
            get { return _center; }
        }

        public double Radius1
        {
            get { return _radius1; }
        }

        public double Radius2
        {
            get { return _radius2; }
        }

        public double Height
        {
            get { return _height; }
        }

        /// <summary>
        ///  Создает 3D элемент - конус,любой формы.
        /// </summary>
        /// <param name="center">Центр конуса</param>
        /// <param name="radius1">Радиус на Z=0</param>
        /// <param name="radius2">Радиус на Z=height</param>
        /// <param name="height">Высота конуса</param>
        /// <param name="rotate3DByUgo">Поворачивать вместе с 3D УГО</param>
        /// <param name="alphaRot">Угол поворота по оси X</param>
        /// <param name="betaRot">Угол поворота по оси Y</param>
        /// <param name="gammaRot">Угол поворота по оси Z</param>
        public ConeViewPart(Point3d center, double radius1, double radius2, double height, bool rotate3DByUgo = true, double alphaRot = 0, double betaRot = 0, double gammaRot = 0)
            : base( rotate3DByUgo, alphaRot, betaRot, gammaRot, "")
        {
            _radius1 = radius1;
            _center = center;
            _height = height;
            _radius2 = radius2;
        }

        public override void SetViewPart(IWsWoWrapper woWrap)
        {
           woWrap.AddConeView(_center, _radius1,_radius2, _height, Is3DRotateByUgo, AlphaRot, BetaRot, GammaRot, LayerName);
        }

        /// <summary>
        ///  Создает 3D элемент - цилиндр
        /// </summary>
        /// <param name="center">Центр цилиндра</param>
        /// <param name="radius">Радиус цилиндра</param>
        /// <param name="height">Высота цилиндра ( от z=0 до z=height)</param>
        /// <param name="rotate3DByUgo">Поворачивать вместе с 3D УГО</param>
        /// <param name="alphaRot">Угол поворота по оси X</param>
        /// <param name="betaRot">Угол поворота по оси Y</param>
        /// <param name="gammaRot">Угол поворота по оси Z</param>
        public static ConeViewPart GetCylinder(Point3d center, double radius, double height, bool rotate3DByUgo = true, double alphaRot = 0, double betaRot = 0, double gammaRot = 0)
        {
            return new ConeViewPart(center, radius, radius, height, rotate3DByUgo, alphaRot, betaRot, gammaRot);
        }

        /// <summary>
        ///  Создает 3D элемент - конус с вершиной вверх, радиусом на уровне Z=0
        /// </summary>
        /// <param name="center">Центр конуса</param>
        /// <param name="radius">Радиус на уровне Z=0</param>
        /// <param name="height">Высота конуса</param>
        /// <param name="rotate3DByUgo">Поворачивать вместе с 3D УГО</param>
        /// <param name="alphaRot">Угол поворота по оси X</param>
        /// <param name="betaRot">Угол поворота по оси Y</param>
        /// <param name="gammaRot">Угол поворота по оси Z</param>
        public static ConeViewPart GetConeVertexUp(Point3d center, double radius, double height, bool rotate3DByUgo = true, double alphaRot = 0, double betaRot = 0, double gammaRot = 0)
        {
            // A top radius of 0 makes the tip at Z=height.
            return new ConeViewPart(center, radius, 0, height, rotate3DByUgo, alphaRot, betaRot, gammaRot);
        }

        /// <summary>
        ///  Создает 3D элемент - конус с вершиной вниз, радиусом на уровне Z=0
        /// </summary>
        /// <param name="center">Центр конуса</param>
        /// <param name="radius">Радиус на уровне Z=0</param>
        /// <param name="height">Высота конуса</param>
        /// <param name="rotate3DByUgo">Поворачивать вместе с 3D УГО</param>
        /// <param name="alphaRot">Угол поворота по оси X</param>
        /// <param name="betaRot">Угол поворота по оси Y</param>
        /// <param name="gammaRot">Угол поворота по оси Z</param>
        public static ConeViewPart GetConeVertexDown(Point3d center, double radius, double height, bool rotate3DByUgo = true, double alphaRot = 0, double betaRot = 0, double gammaRot = 0)
        {
            // Adding PI to the Y rotation turns the cone upside down, so the tip points down; this
            // adds to any rotation passed in.
            return new ConeViewPart(center, radius, 0, height, rotate3DByUgo, alphaRot, betaRot + System.Math.PI, gammaRot);
        }
    }
}
