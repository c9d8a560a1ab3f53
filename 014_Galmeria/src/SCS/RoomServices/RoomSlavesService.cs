using System.Collections.Generic;
using Galmeria.CAE;
using Galmeria.Common.Nets;
using Galmeria.Et;

namespace Galmeria.SCS.RoomServices
{
  /// <summary>
  /// Builds the room tab of the electrical model: the rooms of the model's net with their devices,
  /// the buildings and floors they stand on, and the devices that no room holds.
  /// </summary>
  internal static class RoomSlavesService
  {
    /// <summary>
    /// One item per room of the net, each with its devices.
    /// </summary>
    public static List<RoomContourItem> GetRoomCircleItems(EtModelNet etModelNet)
    {
      List<RoomContourItem> result = new List<RoomContourItem>();
      foreach (ScsRoomContour room in GetRooms(etModelNet))
        result.Add(etModelNet.CreateRoomContourItem(room));
      return result;
    }

    /// <summary>
    /// Puts every room of the net under its floor and building in etModelNet.Buildings.
    /// </summary>
    public static void CreateBuildingsItem(EtModelNet etModelNet)
    {
      foreach (ScsRoomContour room in GetRooms(etModelNet))
        etModelNet.CreateRoomContourItem(room);
    }

    /// <summary>
    /// The devices of the net that belong to no room, under one item without a room.
    /// </summary>
    public static RoomContourItem GetWithoutRoomItem(EtModelNet etModelNet)
    {
      RoomContourItem item = etModelNet.CreateRoomContourItem(null);
      item.EtModelNet = etModelNet;

      HashSet<IPortSlave> inRooms = new HashSet<IPortSlave>();
      foreach (ScsRoomContour room in GetRooms(etModelNet))
      {
        foreach (IPortSlave slave in ((IPort)room).Slaves)
          inRooms.Add(slave);
      }

      foreach (INode node in etModelNet.AcadNet.Nodes)
      {
        IRoomSlave roomSlave = node as IRoomSlave;
        // As in a room's own list, devices without a category are not shown.
        if (roomSlave == null || roomSlave.Category == null || inRooms.Contains(roomSlave))
          continue;
        item.RoomSlaves.Add(etModelNet.CreateRoomSlaveItem(roomSlave));
      }
      return item;
    }

    private static List<ScsRoomContour> GetRooms(EtModelNet etModelNet)
    {
      List<ScsRoomContour> rooms = new List<ScsRoomContour>();
      if (etModelNet.AcadNet == null)
        return rooms;
      foreach (INode node in etModelNet.AcadNet.Nodes)
      {
        ScsRoomContour room = node as ScsRoomContour;
        if (room != null)
          rooms.Add(room);
      }
      return rooms;
    }
  }
}
