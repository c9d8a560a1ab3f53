/*
 * Wraps a Revit MEP space and derives plan data from its geometry at a given height.
 * CutByPlaneAndGetTopFaces slices the space solid with a horizontal plane and keeps the
 * upward-facing planar faces, and GetVertices, GetArea and GetFaceOnLevel all build on that list.
 * Other members either pass Revit space properties through, converting feet to Distance, or search
 * the document for family instances whose Space equals this one. SpaceFactory recognises Revit
 * spaces and wraps them.
 */
using System.Collections.Generic;
using System.Linq;
using Autodesk.Revit.DB;
using Autodesk.Revit.DB.Mechanical;
using Galmeria.RBim.RPlatform;
using Galmeria.RBim.RPlatform.General;
using Galmeria.RBim.RPlatform.Geometry;
using Galmeria.RBim.RPlatform.Types.Mechanical;
using Galmeria.RPlatform.Realization.Extensions;
using Galmeria.RPlatform.Realization.General;
using Galmeria.RPlatform.Realization.Geometry;
using Galmeria.RPlatform.Realization.Types.Common;
using Guard;
using Galmeria.ValueObjects.Common;
using Galmeria.Extensions;
using Prisarix.Geometry;
using Galmeria.Geometry.Objects;
using Application = Autodesk.Revit.ApplicationServices.Application;
using Curve = Autodesk.Revit.DB.Curve;
using Face = Autodesk.Revit.DB.Face;
using Line = Autodesk.Revit.DB.Line;
using PlanarFace = Autodesk.Revit.DB.PlanarFace;

namespace Galmeria.RPlatform.Realization.Types.Mechanical
{
    internal sealed class Space
        : SpatialElement,
            ISpace
    {
        public Autodesk.Revit.DB.Mechanical.Space RevitSpace { get; }

        public Space(Element element)
            : base(element)
        {
            Guard.ThrowIf.Argument.IsNull(element, nameof(element));

            // Throws if the element is not a Revit space; SpaceFactory.IsSuitable tests this
            // beforehand.
            RevitSpace = (Autodesk.Revit.DB.Mechanical.Space)element;
        }

        public Distance LightingCalculationWorkingPlane
        {
            get => Distance.FromFt(RevitSpace.LightingCalculationWorkplane);
            // Writes through the built-in parameter in feet, Revit's internal length unit, while
            // the getter reads the matching space property.
            set => RevitSpace.get_Parameter(BuiltInParameter.LIGHTING_CALCULATION_WORKPLANE_HEIGHT)
                             .Set(value.GetValueInFt()
                                       .Value);
        }

        /// <summary>
        /// Points from every edge loop of every top face, outer and inner, are appended to one flat
        /// list with no separator between loops or faces.
        /// </summary>
        public IEnumerable<Position3D> GetVertices(IRevitApplication application, Distance level)
        {
            Guard.ThrowIf.Argument.IsNull(application, nameof(application));
            Guard.ThrowIf.Argument.IsNull(level, nameof(level));

            List<Position3D> result = new List<Position3D>();

            foreach (PlanarFace topFace in CutByPlaneAndGetTopFaces(((RevitApplication)application).Application, level))
            {
                foreach (EdgeArray edgeArray in topFace.EdgeLoops)
                {
                    result.AddRange(edgeArray.Cast<Edge>()
                                             .SelectMany((Edge edge) =>
                                                         {
                                                             // The curve follows the loop direction of the face,
                                                             // so the start point of each straight edge is enough
                                                             // to trace the loop.
                                                             Curve curve = edge.AsCurveFollowingFace(topFace);
                                                             List<Position3D> points = new List<Position3D> { curve.GetEndPoint(0).ToPosition3D() };

                                                             if (curve is Line)
                                                             {
                                                                 return points;
                                                             }

                                                             double start = curve.GetEndParameter(0);
                                                             double finish = curve.GetEndParameter(1);

                                                             // Curved edges are sampled at a hundredth of their
                                                             // parameter range. For a range from 0 to 2 the step
                                                             // is 0.02, which adds points at 0.02, 0.04 and so on
                                                             // up to about 2, so the far end is included.
                                                             double step = (finish - start) / 100d;

                                                             while (start < finish)
                                                             {
                                                                 start += step;
                                                                 points.Add(curve.Evaluate(start, false)
                                                                                 .ToPosition3D());
                                                             }

                                                             return PositionListExtensions.RemoveRedundant(points);
                                                         }));
                }
            }

            return result;
        }

        /// <summary>
        /// Sums the top face areas in square feet. When there is no solid or no upward face, the
        /// sum is zero.
        /// </summary>
        public Square GetArea(IRevitApplication application, Distance level)
        {
            Guard.ThrowIf.Argument.IsNull(application, nameof(application));
            Guard.ThrowIf.Argument.IsNull(level, nameof(level));

            return Square.FromFt2(CutByPlaneAndGetTopFaces(((RevitApplication)application).Application, level)
                              .Sum((PlanarFace f) => f.Area));
        }

        public bool IsPointInside(Position3D position)
        {
            return RevitSpace.IsPointInSpace(position.ToXyz());
        }

        public IEnumerable<IRevitFamilyInstance> GetFamilyInstances(IReadOnlyCollection<RevitElementId> categoryIds)
        {
            // A null or empty list throws. A category id given twice adds its matching instances
            // twice.
            Guard.ThrowIf.Argument.IsNullOrEmpty(categoryIds, nameof(categoryIds));

            List<IRevitFamilyInstance> result = new List<IRevitFamilyInstance>();

            foreach (RevitElementId categoryId in categoryIds)
            {
                var instances = Document.Filter.FamilyInstances(categoryId);

                // Keeps instances whose Space compares equal to this wrapper under the inherited
                // Equals.
                result.AddRange(instances.Where((IRevitFamilyInstance instance) =>
                                                    Equals(instance.Space)));
            }

            return result;
        }

        public IEnumerable<IRevitFamilyInstance> GetFamilyInstances(IRevitFamilySymbol symbol)
        {
            Guard.ThrowIf.Argument.IsNull(symbol, nameof(symbol));

            List<IRevitFamilyInstance> result = new List<IRevitFamilyInstance>();
            var instances = Document.Filter.FamilyInstances(symbol);

            result.AddRange(instances.Where((IRevitFamilyInstance instance) =>
                                                Equals(instance.Space)));

            return result;
        }

        private IEnumerable<PlanarFace> CutByPlaneAndGetTopFaces(Application application, Distance cuttingHeight)
        {
            List<PlanarFace> results = new List<PlanarFace>();

            Options geometryOptions = application.Create.NewGeometryOptions();

            // Takes only the first geometry object. If that object is not a Solid, the cast gives
            // null and no faces are returned.
            Solid solid = RevitSpace.get_Geometry(geometryOptions)
                                    .Select((GeometryObject geometryObject) => geometryObject as Solid)
                                    .FirstOrDefault();

            if (solid != null)
            {
                double cuttingHeightFt = cuttingHeight.GetValueInFt()
                                                      .Value;

                // The plane has a downward normal through z = cuttingHeightFt, and only its height
                // matters, so the x and y of the origin are arbitrary. CutWithHalfSpace keeps the
                // solid on the plane's positive side, which here is everything below the height.
                // For a 10 ft tall space cut at 3 ft, the new cap at z = 3 faces up.
                Plane plane = PlaneFactory.CreateByNormalAndOrigin(new XYZ(0, 0, -1), new XYZ(1, 1, cuttingHeightFt));
                solid = BooleanOperationsUtils.CutWithHalfSpace(solid, plane);

                foreach (PlanarFace planarFace in solid.Faces.OfType<PlanarFace>())
                {
                    // Keeps faces whose normal points straight up within 1e-5. This includes the
                    // cut cap and any lower horizontal upward faces of the space.
                    if (planarFace.FaceNormal.Z.EqualsWithEpsilon(1d, 0.00001d))
                    {
                        results.Add(planarFace);
                    }
                }
            }

            return results;
        }

        public IPlanarFace GetFaceOnLevel(Distance level, IRevitApplication application)
        {
            Guard.ThrowIf.Argument.IsNull(level, nameof(level));
            Guard.ThrowIf.Argument.IsNull(application, nameof(application));

            // Takes only the first top face, so a space cut into several pieces returns one of
            // them. Returns null when there is no top face.
            PlanarFace faceOnLeve = CutByPlaneAndGetTopFaces(((RevitApplication)application).Application, level).FirstOrDefault();

            if (faceOnLeve != null)
            {
                return new Realization.Geometry.PlanarFace(faceOnLeve);
            }

            return null;
        }

        /// <summary>
        /// Reflectances are returned as Revit stores them, without conversion.
        /// </summary>
        public double WallReflectionCoefficient => RevitSpace.WallReflectance;

        public double CeilingReflectionCoefficient => RevitSpace.CeilingReflectance;

        public double FloorReflectionCoefficient => RevitSpace.FloorReflectance;

        /// <summary>
        /// Revit reports this height in feet.
        /// </summary>
        public override Distance UnboundedHeight => Distance.FromFt(RevitSpace.UnboundedHeight);
    }

    internal sealed class SpaceFactory :
        ISpaceFactory
    {
        public bool IsSuitable(IRevitElement revitElement)
        {
            Guard.ThrowIf.Argument.IsNull(revitElement, nameof(revitElement));

            // Matches only Revit's MEP Space type, which is what the Space constructor's cast
            // requires.
            return ((RevitElement)revitElement).Element is Autodesk.Revit.DB.Mechanical.Space;
        }

        public ISpace Create(IRevitElement revitElement)
        {
            Guard.ThrowIf.Argument.IsNull(revitElement, nameof(revitElement));

            return new Space(((RevitElement)revitElement).Element);
        }
    }
}
