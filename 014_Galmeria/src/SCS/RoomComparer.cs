/*
 * Orders room slaves by their master room contour: first building index, then floor, then
 * RoomIndexD. Pairs where either side is not an AcadMasterSlaveObject count as equal.
 */
using System.Collections.Generic;
using Galmeria.Acad;

namespace Galmeria.SCS
{
	public class RoomComparer : IComparer<IRoomSlave>
	{
		#region Implementation of IComparer<IRoomSlave>

		public int Compare(IRoomSlave x, IRoomSlave y)
		{
			if (x == y) return 0;
			
			if (!(x is AcadMasterSlaveObject)) return 0;
			if (!(y is AcadMasterSlaveObject)) return 0;

			var rx = (x as AcadMasterSlaveObject).Master as ScsRoomContour;
			var ry = (y as AcadMasterSlaveObject).Master as ScsRoomContour;
			if (rx == null && ry == null) return 0;

			// An item whose master is not a room contour sorts before one that has a room.
			if (rx == null) return -1;
			if (ry == null) return 1;

			int res = rx.BuildingIndex.CompareTo(ry.BuildingIndex);
			if (res != 0) return res;

			res = rx.RoomFloor.CompareTo(ry.RoomFloor);
			if (res != 0) return res;

			res = rx.RoomIndexD.CompareTo(ry.RoomIndexD);
			return res;
		}

		#endregion
	}
}
