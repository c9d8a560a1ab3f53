/*
 * Spatial element with boundary segments, number, room name, level and unbounded height.
 */
using System.Collections.Generic;
using Galmeria.RBim.RPlatform.General;
using Galmeria.RBim.RPlatform.Geometry;
using Galmeria.RBim.RPlatform.Types.Mechanical;
using Galmeria.ValueObjects.Common;

namespace Galmeria.RBim.RPlatform.Types.Common
{
	public interface ISpatialElement : IRevitElement
	{
		/// <summary>
		/// Nested collections: each inner collection groups one set of boundary curves.
		/// </summary>
		IReadOnlyCollection<IReadOnlyCollection<ICurve>> GetBoundarySegments();
		string Number { get; }
		IRevitLevel RevitLevel { get; }
		Distance UnboundedHeight { get; }
		string RoomName { get; }
	}
}
