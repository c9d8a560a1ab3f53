/*
 * Builds platform solids through Revit's GeometryCreationUtilities by revolution, extrusion or
 * blending, and recognises or wraps solids held in generic geometry objects. Each builder converts
 * platform coordinates, vectors, angles and distances into Revit types, unwraps the curve loops to
 * their Revit CurveLoop, calls Revit and wraps the returned solid in Solid. Get casts without
 * testing, so IsSuitable is what tells a Revit solid apart from other geometry before Get is
 * called.
 */
using System.Collections.Generic;
using System.Linq;
using Galmeria.RBim.RPlatform.Geometry;
using Galmeria.RPlatform.Realization.Extensions;
using Guard;
using Galmeria.Geometry.Objects;
using Galmeria.ValueObjects.Common;

namespace Galmeria.RPlatform.Realization.Geometry
{
	internal sealed class SolidFactory : ISolidFactory
	{
		public ISolid CreateRevolvedGeometry(CoordinateSystem3D coordinateSystem, IEnumerable<ICurveLoop> curveLoops, Angle first, Angle second)
		{
			Guard.ThrowIf.Argument.IsNull(coordinateSystem, nameof(coordinateSystem));
			Guard.ThrowIf.Argument.IsNull(curveLoops, nameof(curveLoops));
			Guard.ThrowIf.Argument.IsNull(first, nameof(first));
			Guard.ThrowIf.Argument.IsNull(second, nameof(second));
			// The frame takes its origin and X, Y and Z axes straight from the coordinate system;
			// Revit revolves the loops about the frame's Z axis.
			var frame = new Autodesk.Revit.DB.Frame(coordinateSystem.Position.ToXyz(),
				coordinateSystem.X.ToXyz(), coordinateSystem.Y.ToXyz(), coordinateSystem.Z.ToXyz());
			// Only loops that are this layer's CurveLoop wrapper are kept; any other ICurveLoop is
			// dropped without error, and if none remain Revit receives an empty list.
			var curveLoopsList = curveLoops.OfType<CurveLoop>().Select(c => c.RevitCurveLoop).ToList();
			
			// Both angles are handed over in radians, so a quarter turn from 0 to 90 degrees is
			// passed as 0 and about 1.5708.
			return new Solid(Autodesk.Revit.DB.GeometryCreationUtilities.CreateRevolvedGeometry(frame,
				curveLoopsList,
				first.GetValueInRadians().Value,
				second.GetValueInRadians().Value));
		}

		public ISolid CreateRevolvedGeometry(CoordinateSystem3D coordinateSystem, IEnumerable<ICurveLoop> curveLoops, Angle first, Angle second, ISolidOptions solidOptions)
		{
			Guard.ThrowIf.Argument.IsNull(coordinateSystem, nameof(coordinateSystem));
			Guard.ThrowIf.Argument.IsNull(curveLoops, nameof(curveLoops));
			Guard.ThrowIf.Argument.IsNull(first, nameof(first));
			Guard.ThrowIf.Argument.IsNull(second, nameof(second));
			Guard.ThrowIf.Argument.IsNull(solidOptions, nameof(solidOptions));

			var frame = new Autodesk.Revit.DB.Frame(coordinateSystem.Position.ToXyz(),
				coordinateSystem.X.ToXyz(), coordinateSystem.Y.ToXyz(), coordinateSystem.Z.ToXyz());
			var curveLoopsList = curveLoops.OfType<CurveLoop>().Select(c => c.RevitCurveLoop).ToList();

			// Same steps as the overload above, with the Revit SolidOptions passed through;
			// solidOptions must be this layer's SolidOptions wrapper or the cast throws.
			return new Solid(Autodesk.Revit.DB.GeometryCreationUtilities.CreateRevolvedGeometry(frame,
				curveLoopsList,
				first.GetValueInRadians().Value,
				second.GetValueInRadians().Value,
				((SolidOptions) solidOptions).RevitSolidOptions));
		}

		public ISolid CreateExtrusionGeometry(IEnumerable<ICurveLoop> curveLoops, Vector3D direction, Distance length)
		{
			Guard.ThrowIf.Argument.IsNull(curveLoops, nameof(curveLoops));
			Guard.ThrowIf.Argument.IsNull(length, nameof(length));
			// As in the revolve builders, loops that are not this layer's CurveLoop wrapper are
			// skipped.
			var curveLoopsList = curveLoops.OfType<CurveLoop>().Select(c => c.RevitCurveLoop).ToList();

			// The length goes to Revit in feet, its internal length unit; the direction is
			// converted as given.
			return new Solid(Autodesk.Revit.DB.GeometryCreationUtilities.CreateExtrusionGeometry(curveLoopsList,
				direction.ToXyz(),
				length.GetValueInFt().Value));
		}

		public ISolid CreateExtrusionGeometry(IEnumerable<ICurveLoop> curveLoops, Vector3D direction, Distance length, ISolidOptions solidOptions)
		{
			Guard.ThrowIf.Argument.IsNull(curveLoops, nameof(curveLoops));
			Guard.ThrowIf.Argument.IsNull(length, nameof(length));
			var curveLoopsList = curveLoops.OfType<CurveLoop>().Select(c => c.RevitCurveLoop).ToList();

			// solidOptions is cast to this layer's SolidOptions and its Revit options are handed
			// on.
			return new Solid(Autodesk.Revit.DB.GeometryCreationUtilities.CreateExtrusionGeometry(curveLoopsList,
				direction.ToXyz(),
				length.GetValueInFt().Value,
				((SolidOptions) solidOptions).RevitSolidOptions));
		}

		public ISolid CreateBlendGeometry(ICurveLoop firstLoop, ICurveLoop secondLoop, ISolidOptions solidOptions = null)
		{
			Guard.ThrowIf.Argument.IsNull(firstLoop, nameof(firstLoop));
			Guard.ThrowIf.Argument.IsNull(secondLoop, nameof(secondLoop));
			// Unlike the other builders, both loops are cast directly, so a loop of another
			// ICurveLoop type throws instead of being skipped.
			var _firstLoop = ((CurveLoop) firstLoop).RevitCurveLoop;
			var _secondLoop = ((CurveLoop) secondLoop).RevitCurveLoop;

			// Without options the shorter Revit overload is used; in both calls the null argument
			// supplies no vertex pairs.
			if (solidOptions == null)
				return new Solid(Autodesk.Revit.DB.GeometryCreationUtilities.CreateBlendGeometry(_firstLoop, _secondLoop,
					null));

			var options = ((SolidOptions) solidOptions).RevitSolidOptions;

			return new Solid(Autodesk.Revit.DB.GeometryCreationUtilities.CreateBlendGeometry(_firstLoop, _secondLoop, null, options));
		}

		public bool IsSuitable(IGeometryObject geometryObject)
		{
			Guard.ThrowIf.Argument.IsNull(geometryObject, nameof(geometryObject));
			// True only when the wrapped Revit object is a Revit Solid; the argument must be this
			// layer's GeometryObject or the cast throws.
			return ((GeometryObject) geometryObject).RevitObject is Autodesk.Revit.DB.Solid;
		}

		public ISolid Get(IGeometryObject geometryObject)
		{
			Guard.ThrowIf.Argument.IsNull(geometryObject, nameof(geometryObject));
			// The wrapped object must be a Revit Solid, as IsSuitable checks, or this cast throws.
			return new Solid((Autodesk.Revit.DB.Solid) ((GeometryObject) geometryObject).RevitObject);
		}
	}
}
