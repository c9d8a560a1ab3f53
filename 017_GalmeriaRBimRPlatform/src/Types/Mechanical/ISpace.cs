/*
 * Space element adding lighting data: working plane height, vertices, area and face at a given
 * level, point containment, contained family instances, and wall, ceiling and floor reflection
 * coefficients.
 */
using System.Collections.Generic;
using Galmeria.Geometry.Objects;
using Galmeria.RBim.RPlatform.General;
using Galmeria.RBim.RPlatform.Geometry;
using Galmeria.RBim.RPlatform.Types.Common;
using Galmeria.ValueObjects.Common;

namespace Galmeria.RBim.RPlatform.Types.Mechanical
{
	public interface ISpace : ISpatialElement, ITypedRevitElement
	{
		/// <summary>
		/// This is the only settable member declared here, so the working plane height can be
		/// changed through this interface.
		/// </summary>
		Distance LightingCalculationWorkingPlane { get; set; }

		/// <summary>
		/// Vertices, area and the level face each take a level distance and an application, so
		/// their results depend on the height passed in.
		/// </summary>
		IEnumerable<Position3D> GetVertices(
			IRevitApplication application,
			Distance level);

		Square GetArea(
			IRevitApplication application,
			Distance level);

		bool IsPointInside(Position3D position);
		/// <summary>
		/// Contained instances can be filtered either by a set of category ids or by one family
		/// symbol.
		/// </summary>
		IEnumerable<IRevitFamilyInstance> GetFamilyInstances(IReadOnlyCollection<RevitElementId> categoryIds);
		IEnumerable<IRevitFamilyInstance> GetFamilyInstances(IRevitFamilySymbol symbol);
		IPlanarFace GetFaceOnLevel(Distance level, IRevitApplication application);
		/// <summary>
		/// The reflection coefficients are plain doubles with no value type.
		/// </summary>
		double WallReflectionCoefficient { get; }
		double CeilingReflectionCoefficient { get; }
		double FloorReflectionCoefficient { get; }
	}
}
