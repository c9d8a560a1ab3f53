// Stand-in for Autodesk Revit's RevitAPI.dll (Revit cannot run here): geometry types the Revit line calls.
// Points, transforms, lines and held data work; what needs Revit's geometry kernel throws NotSupportedException.
using System;
using System.Collections.Generic;
using System.Linq;

namespace Autodesk.Revit.DB
{
    public class XYZ
    {
        public XYZ() : this(0, 0, 0)
        {
        }

        public XYZ(double x, double y, double z)
        {
            X = x;
            Y = y;
            Z = z;
        }

        public double X { get; }
        public double Y { get; }
        public double Z { get; }

        public static XYZ operator +(XYZ left, XYZ right) => new XYZ(left.X + right.X, left.Y + right.Y, left.Z + right.Z);

        public static XYZ operator -(XYZ left, XYZ right) => new XYZ(left.X - right.X, left.Y - right.Y, left.Z - right.Z);

        public static XYZ operator *(XYZ left, double value) => new XYZ(left.X * value, left.Y * value, left.Z * value);

        internal double Dot(XYZ other) => X * other.X + Y * other.Y + Z * other.Z;

        internal double Length => Math.Sqrt(Dot(this));

        public override string ToString() => "(" + X + ", " + Y + ", " + Z + ")";
    }

    public class UV
    {
        public UV() : this(0, 0)
        {
        }

        public UV(double u, double v)
        {
            U = u;
            V = v;
        }

        public double U { get; }
        public double V { get; }
    }

    public class Transform : APIObject
    {
        /// <summary>Stand-in.</summary>
        public Transform(XYZ origin, XYZ basisX, XYZ basisY, XYZ basisZ)
        {
            Origin = origin;
            BasisX = basisX;
            BasisY = basisY;
            BasisZ = basisZ;
        }

        public static Transform Identity => new Transform(new XYZ(), new XYZ(1, 0, 0), new XYZ(0, 1, 0), new XYZ(0, 0, 1));

        public XYZ Origin { get; set; }
        public XYZ BasisX { get; set; }
        public XYZ BasisY { get; set; }
        public XYZ BasisZ { get; set; }

        public bool IsConformal =>
            Math.Abs(BasisX.Dot(BasisY)) < 1e-9 && Math.Abs(BasisY.Dot(BasisZ)) < 1e-9 && Math.Abs(BasisX.Dot(BasisZ)) < 1e-9
            && Math.Abs(BasisX.Length - BasisY.Length) < 1e-9 && Math.Abs(BasisY.Length - BasisZ.Length) < 1e-9;

        /// <summary>The stand-in inverts orthonormal transforms (all that its callers build).</summary>
        public Transform Inverse
        {
            get
            {
                var x = new XYZ(BasisX.X, BasisY.X, BasisZ.X);
                var y = new XYZ(BasisX.Y, BasisY.Y, BasisZ.Y);
                var z = new XYZ(BasisX.Z, BasisY.Z, BasisZ.Z);
                var inverse = new Transform(new XYZ(), x, y, z);
                var origin = inverse.OfVector(Origin);
                return new Transform(new XYZ(-origin.X, -origin.Y, -origin.Z), x, y, z);
            }
        }

        public XYZ OfVector(XYZ vector) => BasisX * vector.X + BasisY * vector.Y + BasisZ * vector.Z;

        public XYZ OfPoint(XYZ point) => Origin + OfVector(point);

        public Transform Multiply(Transform right) =>
            new Transform(OfPoint(right.Origin), OfVector(right.BasisX), OfVector(right.BasisY), OfVector(right.BasisZ));

        public static Transform CreateTranslation(XYZ vector) => new Transform(vector, new XYZ(1, 0, 0), new XYZ(0, 1, 0), new XYZ(0, 0, 1));

        public static Transform CreateRotationAtPoint(XYZ axis, double angle, XYZ origin)
        {
            var k = axis * (1.0 / axis.Length);
            XYZ Rotate(XYZ v)
            {
                var cross = new XYZ(k.Y * v.Z - k.Z * v.Y, k.Z * v.X - k.X * v.Z, k.X * v.Y - k.Y * v.X);
                return v * Math.Cos(angle) + cross * Math.Sin(angle) + k * (k.Dot(v) * (1 - Math.Cos(angle)));
            }
            var rotation = new Transform(new XYZ(), Rotate(new XYZ(1, 0, 0)), Rotate(new XYZ(0, 1, 0)), Rotate(new XYZ(0, 0, 1)));
            return CreateTranslation(origin).Multiply(rotation).Multiply(CreateTranslation(origin * -1));
        }
    }

    public class BoundingBoxXYZ : APIObject
    {
        public XYZ Min { get; set; } = new XYZ();
        public XYZ Max { get; set; } = new XYZ();
        public Transform Transform { get; set; } = Transform.Identity;
    }

    public class BoundingBoxUV : APIObject
    {
        public BoundingBoxUV(double minU, double minV, double maxU, double maxV)
        {
            Min = new UV(minU, minV);
            Max = new UV(maxU, maxV);
        }

        public UV Min { get; }
        public UV Max { get; }
    }

    public class Outline : APIObject
    {
        public Outline(XYZ minimumPoint, XYZ maximumPoint)
        {
            Min = minimumPoint;
            Max = maximumPoint;
        }

        internal XYZ Min { get; }
        internal XYZ Max { get; }
    }

    public enum ViewDetailLevel
    {
        Undefined,
        Coarse,
        Medium,
        Fine
    }

    public class Options : APIObject
    {
        public bool ComputeReferences { get; set; }
        public ViewDetailLevel DetailLevel { get; set; }
    }

    public class GeometryObject : APIObject
    {
        public ElementId GraphicsStyleId { get; set; } = ElementId.InvalidElementId;
    }

    public class GeometryElement : GeometryObject, IEnumerable<GeometryObject>
    {
        private readonly List<GeometryObject> _objects;

        /// <summary>Stand-in.</summary>
        public GeometryElement(IEnumerable<GeometryObject> objects)
        {
            _objects = objects.ToList();
        }

        public BoundingBoxXYZ GetBoundingBox() => throw StandIn.NotAvailable("GeometryElement.GetBoundingBox");

        public GeometryElement GetTransformed(Transform transform) => throw StandIn.NotAvailable("GeometryElement.GetTransformed");

        public IEnumerator<GeometryObject> GetEnumerator() => _objects.GetEnumerator();

        System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator() => GetEnumerator();
    }

    public class GeometryInstance : GeometryObject
    {
        /// <summary>Stand-in.</summary>
        public GeometryInstance(GeometryElement symbolGeometry, Transform transform)
        {
            SymbolGeometry = symbolGeometry;
            Transform = transform;
        }

        private GeometryElement SymbolGeometry { get; }

        public Transform Transform { get; }

        public GeometryElement GetSymbolGeometry() => SymbolGeometry;

        /// <summary>
        /// GetTransformed always throws in this stub, so instance geometry cannot be had here,
        /// unlike Revit, which returns the symbol geometry in model coordinates.
        /// </summary>
        public GeometryElement GetInstanceGeometry() => SymbolGeometry.GetTransformed(Transform);
    }

    public class Solid : GeometryObject
    {
        public double SurfaceArea => Faces.Cast<Face>().Sum(f => f.Area);
        public FaceArray Faces { get; } = new FaceArray();

        /// <summary>Stand-in: a solid without faces is empty (0); the volume of any other needs Revit's geometry kernel.</summary>
        public double Volume => Faces.Items.Count == 0 ? 0.0 : throw StandIn.NotAvailable("Solid.Volume");

        public BoundingBoxXYZ GetBoundingBox() => throw StandIn.NotAvailable("Solid.GetBoundingBox");

        public SolidCurveIntersection IntersectWithCurve(Curve curve, SolidCurveIntersectionOptions options) =>
            throw StandIn.NotAvailable("Solid.IntersectWithCurve");
    }

    public class FaceArray : APIObject, System.Collections.IEnumerable
    {
        internal List<Face> Items { get; } = new List<Face>();

        public System.Collections.IEnumerator GetEnumerator() => Items.GetEnumerator();
    }

    public class Face : GeometryObject
    {
        /// <summary>
        /// Settable here and summed by Solid.SurfaceArea; in Revit a face's area is read-only and
        /// computed from its geometry.
        /// </summary>
        public double Area { get; set; }
        public ElementId MaterialElementId { get; set; } = ElementId.InvalidElementId;
        public EdgeArrayArray EdgeLoops { get; } = new EdgeArrayArray();

        public BoundingBoxUV GetBoundingBox() => throw StandIn.NotAvailable("Face.GetBoundingBox");
        public IList<CurveLoop> GetEdgesAsCurveLoops() => throw StandIn.NotAvailable("Face.GetEdgesAsCurveLoops");
        public IntersectionResult Project(XYZ point) => throw StandIn.NotAvailable("Face.Project");
        public Mesh Triangulate() => throw StandIn.NotAvailable("Face.Triangulate");
        public Mesh Triangulate(double levelOfDetail) => throw StandIn.NotAvailable("Face.Triangulate");
        public XYZ ComputeNormal(UV point) => throw StandIn.NotAvailable("Face.ComputeNormal");
        public XYZ Evaluate(UV point) => throw StandIn.NotAvailable("Face.Evaluate");
    }

    public class PlanarFace : Face
    {
        /// <summary>
        /// Settable with a default of +Z here, where Revit derives the read-only normal from the
        /// face.
        /// </summary>
        public XYZ FaceNormal { get; set; } = new XYZ(0, 0, 1);
    }

    public class Edge : GeometryObject
    {
        public Curve AsCurveFollowingFace(Face faceForDir) => throw StandIn.NotAvailable("Edge.AsCurveFollowingFace");
    }

    public class EdgeArray : APIObject, System.Collections.IEnumerable
    {
        internal List<Edge> Items { get; } = new List<Edge>();

        public System.Collections.IEnumerator GetEnumerator() => Items.GetEnumerator();
    }

    public class EdgeArrayArray : APIObject, System.Collections.IEnumerable
    {
        internal List<EdgeArray> Items { get; } = new List<EdgeArray>();

        public System.Collections.IEnumerator GetEnumerator() => Items.GetEnumerator();
    }

    public class Mesh : GeometryObject
    {
        private readonly List<MeshTriangle> _triangles;

        /// <summary>Stand-in.</summary>
        public Mesh(IEnumerable<MeshTriangle> triangles)
        {
            _triangles = triangles.ToList();
        }

        public ElementId MaterialElementId { get; set; } = ElementId.InvalidElementId;
        public int NumTriangles => _triangles.Count;

        public MeshTriangle get_Triangle(int idx) => _triangles[idx];
    }

    public class MeshTriangle : APIObject
    {
        private readonly XYZ[] _vertices;

        /// <summary>Stand-in.</summary>
        public MeshTriangle(XYZ vertex0, XYZ vertex1, XYZ vertex2)
        {
            _vertices = new[] { vertex0, vertex1, vertex2 };
        }

        public XYZ get_Vertex(int idx) => _vertices[idx];
    }

    public class Curve : GeometryObject
    {
        public virtual double Length => throw StandIn.NotAvailable("Curve.Length");
        public virtual XYZ GetEndPoint(int index) => throw StandIn.NotAvailable("Curve.GetEndPoint");
        /// <summary>
        /// Fixed at 0 and 1 for every curve in this stub, while Revit returns each curve's own end
        /// parameters.
        /// </summary>
        public virtual double GetEndParameter(int index) => index == 0 ? 0.0 : 1.0;
        public virtual XYZ Evaluate(double parameter, bool normalized) => throw StandIn.NotAvailable("Curve.Evaluate");
        public virtual IList<XYZ> Tessellate() => throw StandIn.NotAvailable("Curve.Tessellate");
        public virtual IntersectionResult Project(XYZ point) => throw StandIn.NotAvailable("Curve.Project");
        public double Distance(XYZ point) => Project(point).Distance;
    }

    public class Line : Curve
    {
        private readonly XYZ _start;
        private readonly XYZ _end;

        private Line(XYZ start, XYZ end)
        {
            _start = start;
            _end = end;
        }

        public static Line CreateBound(XYZ endpoint1, XYZ endpoint2) => new Line(endpoint1, endpoint2);

        /// <summary>
        /// Builds a bound segment from origin to origin plus direction, whereas a Revit unbound
        /// line has no end points.
        /// </summary>
        public static Line CreateUnbound(XYZ origin, XYZ direction) => new Line(origin, origin + direction);

        public override double Length => (_end - _start).Length;
        public override XYZ GetEndPoint(int index) => index == 0 ? _start : _end;
        public override XYZ Evaluate(double parameter, bool normalized) => _start + (_end - _start) * (normalized ? parameter : parameter / Length);
        public override IList<XYZ> Tessellate() => new List<XYZ> { _start, _end };

        public override IntersectionResult Project(XYZ point)
        {
            var direction = _end - _start;
            var t = Math.Max(0, Math.Min(1, (point - _start).Dot(direction) / direction.Dot(direction)));
            var projected = Evaluate(t, true);
            // The normalized parameter t, clamped to 0..1, is returned in UVPoint.U; Revit reports
            // a curve projection's parameter in IntersectionResult.Parameter instead.
            return new IntersectionResult { XYZPoint = projected, Distance = (point - projected).Length, UVPoint = new UV(t, 0) };
        }
    }

    public class Arc : Curve
    {
        public XYZ Center { get; private set; }
        public XYZ Normal { get; private set; }

        public static Arc Create(Plane plane, double radius, double startAngle, double endAngle) => throw StandIn.NotAvailable("Arc.Create");

        public static Arc Create(XYZ end0, XYZ end1, XYZ pointOnArc) => throw StandIn.NotAvailable("Arc.Create");
    }

    public class CurveLoop : IEnumerable<Curve>
    {
        private readonly List<Curve> _curves;

        private CurveLoop(IEnumerable<Curve> curves)
        {
            _curves = curves.ToList();
        }

        /// <summary>
        /// No check that each curve starts where the previous one ends, which Revit makes.
        /// </summary>
        public static CurveLoop Create(IList<Curve> curves) => new CurveLoop(curves);

        public IEnumerator<Curve> GetEnumerator() => _curves.GetEnumerator();

        System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator() => GetEnumerator();
    }

    public class CurveArray : APIObject, System.Collections.IEnumerable
    {
        private readonly List<Curve> _items = new List<Curve>();

        public void Append(Curve curve) => _items.Add(curve);

        public System.Collections.IEnumerator GetEnumerator() => _items.GetEnumerator();
    }

    public class CurveArrArray : APIObject, System.Collections.IEnumerable
    {
        private readonly List<CurveArray> _items = new List<CurveArray>();

        public void Append(CurveArray curveArray) => _items.Add(curveArray);

        public System.Collections.IEnumerator GetEnumerator() => _items.GetEnumerator();
    }

    public class Plane : GeometryObject
    {
        public Plane(XYZ normal, XYZ origin)
        {
            Normal = normal;
            Origin = origin;
        }

        public XYZ Normal { get; }
        public XYZ Origin { get; }
    }

    public class IntersectionResult : APIObject
    {
        public XYZ XYZPoint { get; internal set; }
        public UV UVPoint { get; internal set; }
        public double Distance { get; internal set; }
    }

    public class Frame : APIObject
    {
        /// <summary>
        /// The origin and bases are dropped; Revit's Frame keeps them as its Origin and BasisX,
        /// BasisY and BasisZ.
        /// </summary>
        public Frame(XYZ origin, XYZ basisX, XYZ basisY, XYZ basisZ)
        {
        }
    }

    public class VertexPair
    {
    }

    public class SolidOptions
    {
        /// <summary>
        /// Both ids are dropped; Revit's SolidOptions keeps them as MaterialId and GraphicsStyleId.
        /// </summary>
        public SolidOptions(ElementId materialId, ElementId graphicsStyleId)
        {
        }
    }

    public static class SolidUtils
    {
        public static Solid CreateTransformed(Solid solid, Transform transform) => throw StandIn.NotAvailable("SolidUtils.CreateTransformed");
    }

    public enum BooleanOperationsType
    {
        Union,
        Difference,
        Intersect
    }

    public static class BooleanOperationsUtils
    {
        public static Solid ExecuteBooleanOperation(Solid solid0, Solid solid1, BooleanOperationsType operationType) =>
            throw StandIn.NotAvailable("BooleanOperationsUtils.ExecuteBooleanOperation");

        public static Solid CutWithHalfSpace(Solid solid, Plane plane) => throw StandIn.NotAvailable("BooleanOperationsUtils.CutWithHalfSpace");
    }

    public static class GeometryCreationUtilities
    {
        public static Solid CreateBlendGeometry(CurveLoop profileLoop0, CurveLoop profileLoop1, ICollection<VertexPair> vertexPairs) =>
            throw StandIn.NotAvailable("GeometryCreationUtilities");

        public static Solid CreateBlendGeometry(CurveLoop profileLoop0, CurveLoop profileLoop1, ICollection<VertexPair> vertexPairs, SolidOptions solidOptions) =>
            throw StandIn.NotAvailable("GeometryCreationUtilities");

        public static Solid CreateExtrusionGeometry(IList<CurveLoop> profileLoops, XYZ extrusionDir, double extrusionDist) =>
            throw StandIn.NotAvailable("GeometryCreationUtilities");

        public static Solid CreateExtrusionGeometry(IList<CurveLoop> profileLoops, XYZ extrusionDir, double extrusionDist, SolidOptions solidOptions) =>
            throw StandIn.NotAvailable("GeometryCreationUtilities");

        public static Solid CreateRevolvedGeometry(Frame coordinateFrame, IList<CurveLoop> profileLoops, double startAngle, double endAngle) =>
            throw StandIn.NotAvailable("GeometryCreationUtilities");

        public static Solid CreateRevolvedGeometry(Frame coordinateFrame, IList<CurveLoop> profileLoops, double startAngle, double endAngle, SolidOptions solidOptions) =>
            throw StandIn.NotAvailable("GeometryCreationUtilities");
    }

    public class SolidCurveIntersectionOptions
    {
    }

    public class SolidCurveIntersection : APIObject, IEnumerable<Curve>
    {
        private readonly List<Curve> _segments = new List<Curve>();

        public int SegmentCount => _segments.Count;

        public IEnumerator<Curve> GetEnumerator() => _segments.GetEnumerator();

        System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator() => GetEnumerator();
    }

    public enum TessellatedShapeBuilderTarget
    {
        AnyGeometry,
        Solid,
        Mesh
    }

    public enum TessellatedShapeBuilderFallback
    {
        Mesh,
        Abort,
        Salvage
    }

    public class TessellatedFace
    {
        /// <summary>
        /// The vertices and material are dropped, where Revit's face keeps them for the builder.
        /// </summary>
        public TessellatedFace(IList<XYZ> outerLoopVertices, ElementId materialId)
        {
        }
    }

    public class TessellatedShapeBuilderResult
    {
        public IList<GeometryObject> GetGeometricalObjects() => throw StandIn.NotAvailable("TessellatedShapeBuilderResult");
    }

    public class TessellatedShapeBuilder
    {
        /// <summary>
        /// These builder methods record nothing, and Build always throws, where Revit collects the
        /// faces of each connected face set and builds geometry from them.
        /// </summary>
        public void OpenConnectedFaceSet(bool isSolid)
        {
        }

        public void AddFace(TessellatedFace face)
        {
        }

        public void CloseConnectedFaceSet()
        {
        }

        public void Clear()
        {
        }

        public TessellatedShapeBuilderResult Build(TessellatedShapeBuilderTarget target, TessellatedShapeBuilderFallback fallback, ElementId graphicsStyleId) =>
            throw StandIn.NotAvailable("TessellatedShapeBuilder.Build");
    }

    public class Reference : APIObject
    {
        /// <summary>Stand-in.</summary>
        public Reference(Element element, GeometryObject geometryObject = null)
        {
            ElementId = element.Id;
            GeometryObject = geometryObject;
        }

        internal GeometryObject GeometryObject { get; }

        public ElementId ElementId { get; }

        /// <summary>Settable in the stand-in.</summary>
        public XYZ GlobalPoint { get; set; }
    }

    public class Location : APIObject
    {
        public virtual bool Move(XYZ translation) => throw StandIn.NotAvailable("Location.Move");

        public virtual bool Rotate(Line axis, double angle) => throw StandIn.NotAvailable("Location.Rotate");
    }

    public class LocationPoint : Location
    {
        public XYZ Point { get; set; } = new XYZ();
        /// <summary>
        /// Settable here; in Revit the rotation of a LocationPoint is read-only and changes only
        /// through Rotate.
        /// </summary>
        public double Rotation { get; set; }

        public override bool Move(XYZ translation)
        {
            Point = Point + translation;
            return true;
        }
    }

    public class LocationCurve : Location
    {
        /// <summary>
        /// LocationCurve keeps the base Move, which throws, where Revit moves the curve of a
        /// curve-driven element.
        /// </summary>
        public Curve Curve { get; set; }
    }

    public static class ElementTransformUtils
    {
        public static void MoveElement(Document document, ElementId elementToMove, XYZ translation)
        {
            document.RequireTransaction();
            document.GetElement(elementToMove).Location.Move(translation);
        }

        public static void RotateElement(Document document, ElementId elementToRotate, Line axis, double angle)
        {
            document.RequireTransaction();
            // LocationPoint and LocationCurve here both keep the base Rotate, which throws, so for
            // them this ends in an exception where Revit rotates the element.
            document.GetElement(elementToRotate).Location.Rotate(axis, angle);
        }
    }

    public class Color : APIObject
    {
        public Color(byte red, byte green, byte blue)
        {
            Red = red;
            Green = green;
            Blue = blue;
        }

        public byte Red { get; }
        public byte Green { get; }
        public byte Blue { get; }
    }
}
