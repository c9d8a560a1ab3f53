/*
 * Creates solids by revolving or extruding curve loops, or by blending between two loops, with
 * optional solid options; it also tests and converts general geometry objects into solids.
 */
using System.Collections.Generic;
using Galmeria.Geometry.Objects;
using Galmeria.ValueObjects.Common;

namespace Galmeria.RBim.RPlatform.Geometry
{
	public interface ISolidFactory
	{
		/// <summary>
		/// The loops are swept from the first angle to the second within the given coordinate
		/// system.
		/// </summary>
		ISolid CreateRevolvedGeometry(
			CoordinateSystem3D coordinateSystem,
			IEnumerable<ICurveLoop> curveLoops,
			Angle first,
			Angle second);

		ISolid CreateRevolvedGeometry(
			CoordinateSystem3D coordinateSystem,
			IEnumerable<ICurveLoop> curveLoops,
			Angle first,
			Angle second,
			ISolidOptions solidOptions);

		ISolid CreateExtrusionGeometry(
			IEnumerable<ICurveLoop> curveLoops,
			Vector3D direction,
			Distance length);

		ISolid CreateExtrusionGeometry(
			IEnumerable<ICurveLoop> curveLoops,
			Vector3D direction,
			Distance length,
			ISolidOptions solidOptions);

		/// <summary>
		/// Here solidOptions defaults to null, while the revolve and extrude methods use separate
		/// overloads with and without options.
		/// </summary>
		ISolid CreateBlendGeometry(
			ICurveLoop firstLoop,
			ICurveLoop secondLoop,
			ISolidOptions solidOptions = null);

		ISolid Get(IGeometryObject geometryObject);
		bool IsSuitable(IGeometryObject geometryObject);
	}
}
