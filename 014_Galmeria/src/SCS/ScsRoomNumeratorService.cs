using Galmeria.ModuleBase;

namespace Galmeria.SCS
{
  using System;
  using System.Collections.Generic;

  using Galmeria.Acad;
  using Galmeria.SCS.RoomServices;

  public class ScsRoomNumeratorService : CwComponent
  {
    public RoomMgrWizard.DlgResultEnum ShowWizard(out AcadContour selectedControur)
    {
      ScsRoomNumerator roomNum = new ScsRoomNumerator();

      // The numerator keeps the wizard it last showed, so the selected contour has to be read from
      // it after ShowWizard returns and not from a new instance.
      RoomMgrWizard.DlgResultEnum res = roomNum.ShowWizard();
      selectedControur = roomNum.SelectedControur;

      return res;
    }

    /// <summary>
    /// Rooms sort by their index and floors by their floor number, and any other object gets
    /// double.MaxValue so it ends up after both.
    /// </summary>
    private static double GetOrder(object areaContour)
    {
      ScsRoomContour room = areaContour as ScsRoomContour;
      if (room != null)
        return room.RoomIndexDPrp;

      ScsFloorContour floor = areaContour as ScsFloorContour;
      return floor != null ? floor.RoomFloor : double.MaxValue;
    }
    
    public static Comparison<object> RoomMgrContourComparison
    {
      get
      {
        return (obj1, obj2) =>
        {
          double order1 = GetOrder(obj1);
          double order2 = GetOrder(obj2);

          // When two orders are equal the names break the tie. Non-contour objects can also
          // take this path, because a non-contour on both sides gives MaxValue on both sides and
          // the cast then yields null, so those are placed after the contours.
          if (order1 == order2)
          {
            IRoomMgrContour contour1 = obj1 as IRoomMgrContour;
            IRoomMgrContour contour2 = obj2 as IRoomMgrContour;
            if (contour1 == null || contour2 == null)
              return (contour1 == null).CompareTo(contour2 == null);
            return contour1.ContourName.CompareTo(contour2.ContourName);
          }

          return order1.CompareTo(order2);
        };
      }
    }

    public RoomMgrWizard.DlgResultEnum ShowWizard()
    {
      AcadContour selectedContour;
      return ShowWizard(out selectedContour);
    }

    public IEnumerable<BuildingWrp> GetBuildings()
    {
      ScsRoomNumerator roomNum = new ScsRoomNumerator();
      return roomNum.GetBuildings();
    }
  }
}
