/*
 * Wraps a Revit room as a spatial element and exposes the underlying room object and its unbounded
 * height.
 */
using Autodesk.Revit.DB;
using Autodesk.Revit.DB.Architecture;
using Galmeria.RBim.RPlatform.Types.Architecture;
using Galmeria.RBim.RPlatform.Types.Common;
using Galmeria.RPlatform.Realization.Geometry;
using Galmeria.ValueObjects.Common;
using Curve = Galmeria.RPlatform.Realization.Geometry.Curve;
using SpatialElement = Galmeria.RPlatform.Realization.Types.Common.SpatialElement;

namespace Galmeria.RPlatform.Realization.Types.Architecture
{
	internal sealed class Room : SpatialElement, IRoom
	{
		public Autodesk.Revit.DB.Architecture.Room RevitRoom { get; }

		public Room(Element element) : base(element)
		{
			Guard.ThrowIf.Argument.IsNull(element, nameof(element));
			// The cast throws if the element is not a Revit room, so only rooms may be passed in.
			RevitRoom = (Autodesk.Revit.DB.Architecture.Room)element;
		}
		/// <summary>
		/// Read from Revit on every access and taken as feet.
		/// </summary>
		public override Distance UnboundedHeight => Distance.FromFt(RevitRoom.UnboundedHeight);
	}
}
