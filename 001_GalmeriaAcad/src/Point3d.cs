/*
 * A mutable 3D point or vector with arithmetic, dot and cross products, and equality decided by a
 * shared static Tolerance. Rotation is handed to a static IMathService, which callers must assign
 * through MathSrv first. A containment test projects points onto the XY plane and passes them to
 * WPF geometry. The IsInvalid flag is set only when Invalid is initialised; every constructor
 * clears it.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Media;

namespace Galmeria.Acad
{
    [Serializable]
    public struct Point3d
    {
        private static IMathService _mathSrv;
        private double m_x;
        private double m_y;
        private double m_z;

        public static readonly Point3d Zero;
        public static readonly Point3d Invalid;

        public static readonly Point3d AxeX;
        public static readonly Point3d AxeY;
        public static readonly Point3d AxeZ;

        static Point3d()
        {
            Zero = new Point3d(0, 0, 0);
            Invalid = new Point3d(0, 0, 0){IsInvalid = true};
            AxeX = new Point3d(1, 0, 0);
            AxeY = new Point3d(0, 1, 0);
            AxeZ = new Point3d(0, 0, 1);
            
            // One shared distance threshold for every == and != comparison, so changing it affects
            // all points at once.
            Tolerance = 0.1;
        }

        public Point3d(double x, double y, double z)
            : this()
        {
            m_x = x;
            m_y = y;
            m_z = z;
            // Cleared here, so the copy and array constructors, and every operator built on them,
            // yield valid points even when given Invalid.
            IsInvalid = false;
        }

        public Point3d(Point3d p)
            : this(p.m_x, p.m_y, p.m_z)
        { }

        /// <summary>
        /// Reads only the first three elements; an array shorter than three throws.
        /// </summary>
        public Point3d(double[] arr)
            : this(arr[0], arr[1], arr[2])
        {

        }

        public double X
        {
            get { return m_x; }
            set { m_x = value; }
        }

        public double Y
        {
            get { return m_y; }
            set { m_y = value; }
        }

        public double Z
        {
            get { return m_z; }
            set { m_z = value; }
        }

        /// <summary>
        /// Writes the coordinates only, leaving the target's IsInvalid as it was.
        /// </summary>
        public void CopyTo(ref Point3d p)
        {
            p.m_x = m_x;
            p.m_y = m_y;
            p.m_z = m_z;
        }

        public void Normilize()
        {
            double length = Length();
            m_x /= length;
            m_y /= length;
            m_z /= length;
        }

        public override bool Equals(Object p)
        {
            if (!(p is Point3d)) return false;
            Point3d pOb = (Point3d)p;
            return this == pOb;
        }

        public override string ToString()
        {
            string str = "{";
            str += X.ToString() + ",";
            str += Y.ToString() + ",";
            str += Z.ToString() + "}";
            return str;
        }

        public override int GetHashCode()
        {
            return base.GetHashCode();
        }

        public double[] ToArray()
        {
            double[] arr = new double[3];
            arr[0] = X;
            arr[1] = Y;
            arr[2] = Z;
            return arr;
        }

        public static Point3d operator -(Point3d pt1, Point3d pt2)
        {
            Point3d p = new Point3d(pt1);
            p.m_x = p.m_x - pt2.X;
            p.m_y = p.m_y - pt2.Y;
            p.m_z = p.m_z - pt2.Z;
            return p;
        }

        public static Point3d operator +(Point3d pt1, Point3d pt2)
        {
            Point3d p = new Point3d(pt1);
            p.m_x = p.m_x + pt2.X;
            p.m_y = p.m_y + pt2.Y;
            p.m_z = p.m_z + pt2.Z;
            return p;
        }
        
        public static Point3d operator *(double k, Point3d pt)
        {
            Point3d p = new Point3d(pt);
            p.m_x = p.m_x*k;
            p.m_y = p.m_y*k;
            p.m_z = p.m_z*k;
            return p;
        }

        public static Point3d operator *(Point3d pt, double k)
        {
            Point3d p = new Point3d(pt);
            p.m_x = p.m_x * k;
            p.m_y = p.m_y * k;
            p.m_z = p.m_z * k;
            return p;
        }

        public static double operator *(Point3d a, Point3d b)
        {
            // Dot product: AxeX * AxeY is 0, and AxeX * AxeX is 1.
            return a.X * b.X + a.Y * b.Y + a.Z * b.Z;
        }

        public static bool operator ==(Point3d a, Point3d b)
        {
            // Two points are equal when the distance between them is at most Tolerance. With 0.1,
            // (0,0,0) and (0.05,0.05,0) are 0.0707 apart and compare equal. IsInvalid plays no
            // part.
            double len = (a - b).Length();
            return (len <= Tolerance);
        }

        public static bool operator !=(Point3d a, Point3d b)
        {
            return ((a - b).Length() > Tolerance);
        }

        public static double Tolerance { get; set; }

        public double Length()
        {
            return Math.Sqrt(X*X + Y*Y +  Z *Z);
        }

        public static IMathService MathSrv
        {
            get { return _mathSrv; }
            set { _mathSrv = value; }
        }

        public Point3d RotateBy(double angle, Point3d axis)
        {
            // Throws NullReferenceException unless MathSrv was assigned beforehand.
            return _mathSrv.rotateBy(this, angle, axis);
        }

        public Point3d CrossProduct(Point3d point)
        {
            return CrossProduct(this, point);
        }

        public static Point3d CrossProduct(Point3d point1, Point3d point2)
        {
            // Right-hand rule: AxeX × AxeY gives (0*0-0*1, 0*0-1*0, 1*1-0*0), which is AxeZ.
            return new Point3d
                            (
                                point1.Y*point2.Z - point1.Z*point2.Y,
                                point1.Z*point2.X - point1.X*point2.Z,
                                point1.X*point2.Y - point1.Y*point2.X
                            );
        }

        public bool IsInvalid { get; private set; }

        public bool IsZeroLength
        {
            get
            {
                // Exact test against 0, unlike the tolerance used by ==.
                if (Length() == 0)
                    return true;
                
                return false;
            }
        }

        /// <summary>
        /// Drops Z and tests the XY projection against a closed polygon through the given points.
        /// The list must hold at least one point, since its first point starts the figure.
        /// </summary>
        public static bool IsPointInsideContour(Point3d point, List<Point3d> points)
        {
            List<Point> ptCol = new List<Point>();
            foreach (Point3d pt3d in points)
                ptCol.Add(new Point(pt3d.X, pt3d.Y));
            
            PathSegment[] segs = new PathSegment[]{new PolyLineSegment(ptCol, false)};
            // The figure's closed flag joins the last point back to the first, so callers need not
            // repeat the start point.
            PathFigure[] figs = new PathFigure[]{new PathFigure(ptCol[0], segs, true)};
            PathGeometry pg = new PathGeometry(figs);
            Point pt = new Point(point.X, point.Y);
            // With zero absolute tolerance the test allows no slack. The geometry's default
            // EvenOdd fill rule governs contours that overlap themselves.
            if (!pg.FillContains(pt, 0, ToleranceType.Absolute))
                return false;
            
            return true;
        }

        public double Length2()
        {
            // Squared length, which avoids the square root when only relative sizes are compared.
            return (X * X + Y * Y + Z * Z);
        }
    }
}
