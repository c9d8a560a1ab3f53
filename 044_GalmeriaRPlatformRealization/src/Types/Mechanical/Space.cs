/*
 * Wraps a Revit MEP space and exposes its lighting workplane, reflectances and geometry at a
 * chosen height. The geometry methods share CutByPlaneAndGetTopFaces, which takes the space's
 * solid, keeps only the part below the given height and returns its upward-facing planar faces.
 * GetVertices traces those faces' edge loops into points, GetArea sums their areas and
 * GetFaceOnLevel wraps the first one. The family-instance lookups query the document filter and
 * keep the instances whose Space equals this one.
 */
using Galmeria.Geometry;
using Galmeria.Geometry.Objects;
using Galmeria.RBim.RPlatform.General;
using Galmeria.RBim.RPlatform.Geometry;
using Galmeria.RBim.RPlatform.Types.Mechanical;
using Galmeria.RPlatform.Realization.Extensions;
using Galmeria.RPlatform.Realization.Geometry;
using Galmeria.RPlatform.Realization.General;
using Galmeria.RPlatform.Realization.Types.Common;
using Autodesk.Revit.DB;
using Galmeria.Extensions;
using RevitSpace = Autodesk.Revit.DB.Mechanical.Space;
using PlanarFace = Autodesk.Revit.DB.PlanarFace;
using Curve = Autodesk.Revit.DB.Curve;
using Face = Autodesk.Revit.DB.Face;
using GeometryElement = Autodesk.Revit.DB.GeometryElement;
using Line = Autodesk.Revit.DB.Line;
using Plane = Autodesk.Revit.DB.Plane;
using Solid = Autodesk.Revit.DB.Solid;
using SpatialElement = Galmeria.RPlatform.Realization.Types.Common.SpatialElement;
using Galmeria.ValueObjects.Common;
using System.Collections.Generic;
using System.Linq;
using Guard;

namespace Galmeria.RPlatform.Realization.Types.Mechanical
{
    internal sealed class Space : SpatialElement, ISpace
    {
        public RevitSpace RevitSpace { get; }

        public Space(Element element) : base(element)
        {
            ThrowIf.Argument.IsNull(element, nameof(element));
            // The cast throws if the element is not a Revit space, which SpaceFactory checks
            // before creating one.
            RevitSpace = (RevitSpace)element;
        }

        public Distance LightingCalculationWorkingPlane
        {
            get => Distance.FromFt(RevitSpace.LightingCalculationWorkplane);
            // Both the getter and the setter work in feet, Revit's internal length unit, so a
            // value round-trips through Distance unchanged.
            set => Element.get_Parameter(BuiltInParameter.ROOM_LIGHTING_WORKPLANE_HEIGHT_PARAM).Set(value.GetValueInFt().Value);
        }

        public IEnumerable<Position3D> GetVertices(IRevitApplication application, Distance level)
        {
            ThrowIf.Argument.IsNull(application, nameof(application));
            ThrowIf.Argument.IsNull(level, nameof(level));

            var vertices = new List<Position3D>();

            IEnumerable<PlanarFace> topFaces = CutByPlaneAndGetTopFaces(((RevitApplication)application).Application, level);

            foreach (PlanarFace topFace in topFaces)
            {
                foreach (EdgeArray edges in topFace.EdgeLoops)
                {
                    vertices.AddRange(edges.Cast<Edge>().SelectMany(edge =>
                    {
                        // The curve follows the face's loop direction, so each edge's start point
                        // continues from where the previous edge ended.
                        Curve curve = edge.AsCurveFollowingFace(topFace);

                        var points = new List<Position3D>
                        {
                            curve.GetEndPoint(0).ToPosition3D()
                        };

                        // A straight edge contributes only its start point, because the next edge
                        // supplies the end. A loop of straight edges therefore gives one vertex
                        // per corner.
                        if (curve is Line)
                        {
                            return points;
                        }

                        double start = curve.GetEndParameter(0);
                        double end = curve.GetEndParameter(1);
                        // For example, a parameter range of 0 to 2π gives a step of about 0.0628
                        // and about 100 sampled points.
                        double step = (end - start) / 100; // split into 100 parts

                        // Each pass advances before evaluating, so the start point is not added
                        // twice. The last sample lands at or near the end parameter, which is also
                        // the next edge's start point.
                        while (start < end)
                        {
                            start += step;
                            points.Add(curve.Evaluate(start, false).ToPosition3D());
                        }

                        // remove last duplication;
                        return points.RemoveRedundant();
                    }));
                }
            }

            return vertices;
        }

        public Square GetArea(IRevitApplication application, Distance level)
        {
            ThrowIf.Argument.IsNull(application, nameof(application));
            ThrowIf.Argument.IsNull(level, nameof(level));

            // The areas are in square feet and summed over all top faces. A space with no solid
            // gives zero.
            return Square.FromFt2(CutByPlaneAndGetTopFaces(((RevitApplication)application).Application, level).Sum(f => f.Area));
        }

        public bool IsPointInside(Position3D position)
        {
            return RevitSpace.IsPointInSpace(position.ToXyz());
        }

        public IEnumerable<IRevitFamilyInstance> GetFamilyInstances(IReadOnlyCollection<RevitElementId> categoryIds)
        {
            // An empty collection throws. A category id that is listed twice adds the same
            // instances twice.
            ThrowIf.Argument.IsNullOrEmpty(categoryIds, nameof(categoryIds));
            var instances = new List<IRevitFamilyInstance>();

            foreach (RevitElementId categoryId in categoryIds)
            {
                IEnumerable<IRevitFamilyInstance> reqInstances = Document.Filter.FamilyInstances(categoryId);
                // Only instances whose Space equals this space are kept.
                instances.AddRange(reqInstances.Where(instance => Equals(instance.Space)));
            }

            return instances;
        }

        public IEnumerable<IRevitFamilyInstance> GetFamilyInstances(IRevitFamilySymbol symbol)
        {
            ThrowIf.Argument.IsNull(symbol, nameof(symbol));
            var instances = new List<IRevitFamilyInstance>();

            IEnumerable<IRevitFamilyInstance> reqInstances = Document.Filter.FamilyInstances(symbol);
            instances.AddRange(reqInstances.Where(instance => Equals(instance.Space)));

            return instances;
        }

        private IEnumerable<PlanarFace> CutByPlaneAndGetTopFaces(Autodesk.Revit.ApplicationServices.Application application, Distance cuttingHeight)
        {

            var topFaces = new List<PlanarFace>();

            GeometryElement geometry = Element.get_Geometry(application.Create.NewGeometryOptions());

            // Only the first geometry object is examined. If it is not a Solid, roomSolid is null
            // and no faces are returned.
            Solid roomSolid = geometry.Select(geometryObject => geometryObject as Solid).FirstOrDefault();

            if (roomSolid != null)
            {
                double height = cuttingHeight.GetValueInFt().Value;
                // The normal points down, so CutWithHalfSpace keeps the part of the solid below
                // the height. The x and y of the origin do not matter for a horizontal plane.
                Plane cuttingPlane = PlaneFactory.CreateByNormalAndOrigin(new XYZ(0, 0, -1), new XYZ(1, 1, height));
                roomSolid = BooleanOperationsUtils.CutWithHalfSpace(roomSolid, cuttingPlane);
                foreach (PlanarFace face in roomSolid.Faces.Cast<Face>().OfType<PlanarFace>())
                {
                    // Faces whose normal points straight up within 0.00001 are kept. This means
                    // the cut face and any other upward faces below the height.
                    if (face.FaceNormal.Z.EqualsWithEpsilon(1, 0.00001))
                    {
                        topFaces.Add(face);
                    }
                }
            }

            return topFaces;
        }

        public IPlanarFace GetFaceOnLevel(Distance level, IRevitApplication application)
        {
            ThrowIf.Argument.IsNull(level, nameof(level));
            ThrowIf.Argument.IsNull(application, nameof(application));

            PlanarFace face = CutByPlaneAndGetTopFaces(((RevitApplication)application).Application, level).FirstOrDefault();
            // Returns null when no face is found at that height. When there are several faces,
            // only the first is wrapped.
            return face == null ? null : new Geometry.PlanarFace(face);
        }

        public double WallReflectionCoefficient => RevitSpace.WallReflectance;
        public double CeilingReflectionCoefficient => RevitSpace.CeilingReflectance;
        public double FloorReflectionCoefficient => RevitSpace.FloorReflectance;

        /// <summary>
        /// The value is converted from feet.
        /// </summary>
        public override Distance UnboundedHeight => Distance.FromFt(RevitSpace.UnboundedHeight);
    }
}
