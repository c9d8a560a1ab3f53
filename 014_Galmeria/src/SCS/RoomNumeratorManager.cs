/*
 * Two comparers that order room-slave objects by RoomIndex. One reads an AcadObjectRef's RefObject
 * and the other reads the item itself; anything that is not an IRoomSlave sorts before every room.
 */
using System.Collections.Generic;
using Galmeria.Acad;
using Galmeria.SCS.RoomServices;

namespace Galmeria.SCS
{
  class ScsRoomSlaveSort : IComparer<AcadObjectRef>
  {
    #region IComparer<AcadObjectRef> Members

    /// <summary>
    /// This is an explicit implementation, so it is reachable only through an
    /// IComparer&lt;AcadObjectRef&gt; reference, and two non-room objects compare as equal.
    /// </summary>
    int IComparer<AcadObjectRef>.Compare(AcadObjectRef x, AcadObjectRef y)
    {
      IRoomSlave room1 = x.RefObject as IRoomSlave;
      IRoomSlave room2 = y.RefObject as IRoomSlave;

      if (room1 == null && room2 == null) return 0;
      if (room1 == null) return -1;
      if (room2 == null) return 1;

      return room1.RoomIndex.CompareTo(room2.RoomIndex);
    }

    #endregion
  }

  public class ScsRoomObjectOrderSort<T> : IComparer<T>
  {
    #region IComparer<T> Members

    int IComparer<T>.Compare(T x, T y)
    {
      IRoomSlave room1 = x as IRoomSlave;
      IRoomSlave room2 = y as IRoomSlave;

      if (room1 == null && room2 == null) return 0;
      if (room1 == null) return -1;
      if (room2 == null) return 1;

      return room1.RoomIndex.CompareTo(room2.RoomIndex);
    }

    #endregion
  }
}
