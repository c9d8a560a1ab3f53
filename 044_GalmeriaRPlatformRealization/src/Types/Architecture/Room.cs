/*
 * Wraps a Revit architectural room as a platform spatial element. The base constructor takes the
 * element's number and level, and this class reads the unbounded height from the Revit room,
 * converting it from feet into a Distance.
 */
using Autodesk.Revit.DB;
using Autodesk.Revit.DB.Architecture;

using Galmeria.RBim.RPlatform.Types.Architecture;
using Galmeria.RPlatform.Realization.Types.Common;
using Galmeria.ValueObjects.Common;
using Galmeria.RBim.RPlatform.General;
using SpatialElement = Galmeria.RPlatform.Realization.Types.Common.SpatialElement;

namespace Galmeria.RPlatform.Realization.Types.Architecture
{
	/// <summary>
	/// Реализация помещения
	/// </summary>
	internal sealed class Room : SpatialElement, IRoom
	{
		/// <summary>
		/// Экземпляр помещения
		/// </summary>
		public Autodesk.Revit.DB.Architecture.Room RevitRoom { get; }

		public Room(Element element) : base(element)
		{
			Guard.ThrowIf.Argument.IsNull(element, nameof(element));

			// An element that is a Revit spatial element but not a room gets through the base
			// constructor, then fails this cast with InvalidCastException.
			RevitRoom = (Autodesk.Revit.DB.Architecture.Room)element;
		}

		public override Distance UnboundedHeight => Distance.FromFt(RevitRoom.UnboundedHeight);
	}
}
