/*
 * Defines a flat rectangle element, 10 by 10 by default, centred on its local origin. Generate
 * clears the element and rebuilds it as one four-corner polygon at Z = 0. Two pairs of properties
 * share the same two fields. Setting Height or Width only stores the value. Setting HeightProp or
 * WidthProp stores it and regenerates the shape at once.
 */
using System.Collections.Generic;
using Galmeria.Acad;
using Galmeria.Reflection;

namespace Galmeria.ComplexElemLib
{
    [UgoType(100000, Text = "Прямоугольник", Version = 2, IsVisibleInUgoEditor = false, IsShowInPropPage = false)]
    public class CwElem2DRectangle : CwElem
    {
        public const int version = 2;

        double _height;
        double _width;

        public CwElem2DRectangle()
        {
            _height = 10;
            _width = 10;
        }

        public override void Generate()
        {
            // EndUpdate sits in finally, so the update bracket opened by BeginUpdate is closed
            // even when Clear or AddPolygonToElem throws.
            try
            {
                base.BeginUpdate();
                base.Clear();
                // Corners are offset by half the size so the shape is centred on the origin; with
                // Width 10 and Height 4 they are (-5,-2), (5,-2), (5,2) and (-5,2).
                double left = -Width / 2;
                double bottom = -Height / 2;
                var points = new List<Point3d>
                {
                    new Point3d(left, bottom, 0),
                    new Point3d(left + Width, bottom, 0),
                    new Point3d(left + Width, bottom + Height, 0),
                    new Point3d(left, bottom + Height, 0)
                };
                AddPolygonToElem(points);
            }
            finally
            {
                base.EndUpdate();
            }
        }

        /// <summary>
        /// Setting this stores the value without calling Generate, so the drawn shape stays as it
        /// was until something regenerates it.
        /// </summary>
        [UgoProperty]
        public double Height
        {
            get { return _height; }
            set { _height = value; }
        }

        [UgoProperty]
        public double Width
        {
            get { return _width; }
            set { _width = value; }
        }

        [Property(Text = "Высота")]
        public double HeightProp
        {
            get { return _height; }
            set
            {
                // An equal value returns early, so assigning the same height does not clear and
                // rebuild the geometry.
                if (_height == value)
                    return;
                _height = value;
                Generate();
            }
        }

        [Property(Text = "Ширина")]
        public double WidthProp
        {
            get { return _width; }
            set
            {
                if (_width == value)
                    return;
                _width = value;
                Generate();
            }
        }
    }
}
