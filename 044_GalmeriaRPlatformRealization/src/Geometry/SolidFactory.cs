/*
 * Builds solids through Revit's GeometryCreationUtilities from library types and wraps each result
 * in Solid. Each creation method first converts its inputs to Revit forms: a coordinate system
 * becomes a Revit Frame, curve loops are unwrapped to Revit CurveLoops, angles go to radians and
 * distances to feet. Overloads that take ISolidOptions pass the wrapped Revit options through.
 * IsSuitable and Get work as a pair: a caller first tests whether a geometry object is a solid,
 * then wraps it.
 */
using System.Collections.Generic;
using System.Linq;
using Autodesk.Revit.DB;
using Galmeria.Geometry.Objects;
using Galmeria.RBim.RPlatform.Geometry;
using Galmeria.RPlatform.Realization.Extensions;
using Galmeria.ValueObjects.Common;

namespace Galmeria.RPlatform.Realization.Geometry
{
    internal sealed class SolidFactory : ISolidFactory
    {
        public ISolid CreateRevolvedGeometry(CoordinateSystem3D coordinateSystem, IEnumerable<ICurveLoop> curveLoops,
            Angle first, Angle second)
        {
            Guard.ThrowIf.Argument.IsNull(coordinateSystem, nameof(coordinateSystem));
            Guard.ThrowIf.Argument.IsNull(curveLoops, nameof(curveLoops));
            Guard.ThrowIf.Argument.IsNull(first, nameof(first));
            Guard.ThrowIf.Argument.IsNull(second, nameof(second));

            // The frame takes the origin and then the X, Y and Z axes from the coordinate system;
            // Revit revolves the loops about this frame's Z axis.
            var frame = new Frame(coordinateSystem.Position.ToXyz(), coordinateSystem.X.ToXyz(),
                coordinateSystem.Y.ToXyz(), coordinateSystem.Z.ToXyz());
            // Only loops that are the realization's CurveLoop are kept and others are dropped
            // silently, so input made only of other loop types reaches Revit as an empty list.
            var revitCurveLoops = curveLoops.OfType<CurveLoop>().Select(c => c.RevitCurveLoop).ToList();
            // The two angles are passed as start and end in radians; for example, first 0° and
            // second 90° become 0 and about 1.5708, a quarter turn.
            var solid =
                GeometryCreationUtilities.CreateRevolvedGeometry(frame, revitCurveLoops, first.GetValueInRadians().Value,
                    second.GetValueInRadians().Value);

            return new Solid(solid);
        }

        public ISolid CreateRevolvedGeometry(CoordinateSystem3D coordinateSystem, IEnumerable<ICurveLoop> curveLoops,
            Angle first, Angle second, ISolidOptions solidOptions)
        {
            Guard.ThrowIf.Argument.IsNull(coordinateSystem, nameof(coordinateSystem));
            Guard.ThrowIf.Argument.IsNull(curveLoops, nameof(curveLoops));
            Guard.ThrowIf.Argument.IsNull(first, nameof(first));
            Guard.ThrowIf.Argument.IsNull(second, nameof(second));
            Guard.ThrowIf.Argument.IsNull(solidOptions, nameof(solidOptions));

            var frame = new Frame(coordinateSystem.Position.ToXyz(), coordinateSystem.X.ToXyz(),
                coordinateSystem.Y.ToXyz(), coordinateSystem.Z.ToXyz());
            var curveLoopsList = curveLoops.OfType<CurveLoop>().Select(c => c.RevitCurveLoop).ToList();
            // The cast requires the realization's SolidOptions wrapper; any other ISolidOptions
            // implementation throws InvalidCastException.
            var revitOptions = ((SolidOptions) solidOptions).RevitSolidOptions;
            var solid = GeometryCreationUtilities.CreateRevolvedGeometry(frame, curveLoopsList,
                first.GetValueInRadians().Value, second.GetValueInRadians().Value, revitOptions);

            return new Solid(solid);
        }

        public ISolid CreateExtrusionGeometry(IEnumerable<ICurveLoop> curveLoops, Vector3D direction, Distance length)
        {
            Guard.ThrowIf.Argument.IsNull(curveLoops, nameof(curveLoops));
            Guard.ThrowIf.Argument.IsNull(length, nameof(length));

            var revitCurveLoops = curveLoops.OfType<CurveLoop>().Select(c => c.RevitCurveLoop).ToList();
            // Direction and length are passed separately to Revit; the length is converted to
            // feet, so a distance equal to one foot arrives as 1.0.
            var revitDirection = direction.ToXyz();
            var revitSolid = GeometryCreationUtilities.CreateExtrusionGeometry(revitCurveLoops, revitDirection,
                length.GetValueInFt().Value);

            return new Solid(revitSolid);
        }

        public ISolid CreateExtrusionGeometry(IEnumerable<ICurveLoop> curveLoops, Vector3D direction, Distance length,
            ISolidOptions solidOptions)
        {
            Guard.ThrowIf.Argument.IsNull(curveLoops, nameof(curveLoops));
            Guard.ThrowIf.Argument.IsNull(length, nameof(length));

            var revitCurveLoops = curveLoops.OfType<CurveLoop>().Select(c => c.RevitCurveLoop).ToList();
            var revitDirection = direction.ToXyz();
            // This matches the overload above apart from the options, which are taken from the
            // realization's SolidOptions wrapper.
            var revitOptions = ((SolidOptions) solidOptions).RevitSolidOptions;
            var revitSolid = GeometryCreationUtilities.CreateExtrusionGeometry(revitCurveLoops, revitDirection,
                length.GetValueInFt().Value, revitOptions);

            return new Solid(revitSolid);
        }

        public ISolid CreateBlendGeometry(ICurveLoop firstLoop, ICurveLoop secondLoop,
            ISolidOptions solidOptions = null)
        {
            Guard.ThrowIf.Argument.IsNull(firstLoop, nameof(firstLoop));
            Guard.ThrowIf.Argument.IsNull(secondLoop, nameof(secondLoop));

            var revitFirstLoop = ((CurveLoop) firstLoop).RevitCurveLoop;
            var revitSecondLoop = ((CurveLoop) secondLoop).RevitCurveLoop;

            // Without options Revit's three-argument overload is used, and with options the
            // four-argument one; both pass null as the third argument, so the blend gets no
            // explicit vertex pairing.
            if (solidOptions == null)
            {
                var revitSolid = GeometryCreationUtilities.CreateBlendGeometry(revitFirstLoop, revitSecondLoop, null);

                return new Solid(revitSolid);
            }

            var revitSolidOptions = ((SolidOptions) solidOptions).RevitSolidOptions;
            var revitBlendSolid = GeometryCreationUtilities.CreateBlendGeometry(revitFirstLoop, revitSecondLoop, null,
                revitSolidOptions);

            return new Solid(revitBlendSolid);
        }

        public bool IsSuitable(IGeometryObject geometryObject)
        {
            Guard.ThrowIf.Argument.IsNull(geometryObject, nameof(geometryObject));

            // IsSuitable and Get both require the realization's GeometryObject wrapper; IsSuitable
            // only tests the type of the wrapped Revit object.
            var revitObject = ((GeometryObject) geometryObject).RevitObject;

            return revitObject is global::Autodesk.Revit.DB.Solid;
        }

        public ISolid Get(IGeometryObject geometryObject)
        {
            Guard.ThrowIf.Argument.IsNull(geometryObject, nameof(geometryObject));

            // This cast throws InvalidCastException when the object is not a Revit solid, so
            // callers check IsSuitable first.
            var revitObject = (global::Autodesk.Revit.DB.Solid) ((GeometryObject) geometryObject).RevitObject;

            return new Solid(revitObject);
        }
    }
}
