/*
 * Base class for room-like Revit elements. The constructor casts the element to a Revit spatial
 * element and stores its number and level once. Boundary loops and the room name are read from
 * Revit on every call, and subclasses supply the unbounded height.
 */
using System.Collections.Generic;
using System.Linq;
using Autodesk.Revit.DB;
using Galmeria.RBim.RPlatform.Geometry;
using Galmeria.RBim.RPlatform.Types.Common;
using Galmeria.RBim.RPlatform.Types.Mechanical;
using Galmeria.RPlatform.Realization.General;
using Galmeria.RPlatform.Realization.Geometry;
using Galmeria.RPlatform.Realization.Types.Mechanical;
using Galmeria.ValueObjects.Common;
using Curve = Galmeria.RPlatform.Realization.Geometry.Curve;

namespace Galmeria.RPlatform.Realization.Types.Common
{
	internal abstract class SpatialElement : RevitElement, ISpatialElement
	{
		public abstract Distance UnboundedHeight { get; }

		public Autodesk.Revit.DB.SpatialElement RevitSpatialElement { get; }
		public string Number { get; }

		protected SpatialElement(Element element) : base(element)
		{
			Guard.ThrowIf.Argument.IsNull(element, nameof(element));
			RevitSpatialElement = (Autodesk.Revit.DB.SpatialElement)element;
			Number = RevitSpatialElement.Number;
			// If the element has no level, RevitLevel is null instead of a wrapper.
			RevitLevel = RevitSpatialElement.Level == null ? null : new RevitLevel(RevitSpatialElement.Level);
		}

		#region ISpatialElement Members

		public IReadOnlyCollection<IReadOnlyCollection<ICurve>> GetBoundarySegments()
		{
			// Uses default boundary options. Each returned loop becomes one inner list of curve
			// wrappers, kept in the order Revit returns them.
			var roomBoundaryLoops = RevitSpatialElement.GetBoundarySegments(new SpatialElementBoundaryOptions());

			var boundarySegments = new List<List<ICurve>>();
			foreach (var boundaries in roomBoundaryLoops)
				boundarySegments.Add(boundaries.Select(segment => new Curve(segment.GetCurve())).Cast<ICurve>().ToList());
			return boundarySegments;
		}

		public IRevitLevel RevitLevel { get; }

		#endregion

		/// <summary>
		/// Unlike Number, the name is not cached, so a rename shows up on the next read.
		/// </summary>
		public string RoomName => ((Element) RevitSpatialElement).get_Parameter(BuiltInParameter.ROOM_NAME).AsString();
	}
}
