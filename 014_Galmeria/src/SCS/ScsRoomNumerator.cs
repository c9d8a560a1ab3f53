/*
 * Loads floor, room and lighting-area contours from the drawing's bank, groups them by building
 * and floor for a wizard or a tree, and renumbers rooms on floors. ShowWizard builds a fresh
 * RoomMgrWizard on each pass, hands this numerator to it, and applies the chosen numbering action
 * until a terminating result comes back. The two listing methods reload the contour lists and
 * attach objects to floors before reading floor contents. Numbering writes the floor and building
 * onto each room, then saves modified objects through the shared net.
 */
using Galmeria.ModuleBase;

namespace Galmeria.SCS
{
  using System;
  using System.Collections.Generic;
  using System.Windows.Forms;
  using System.Windows.Interop;

  using Galmeria.Acad;
  using Galmeria.Electrica;
  using Galmeria.ObjectLib.WireCommon;
  using Galmeria.SCS.RoomServices;
  using Galmeria.Utils;

  public class ScsRoomNumerator : CwComponent
  {
    private RoomMgrWizard _roomNumberWizard;
    private AcadNet _net;
    /// <summary>
    /// Records whether each contour lay on the paper that was current when it was first listed;
    /// entries are only added, so a contour keeps its first answer.
    /// </summary>
    private readonly Dictionary<AcadObject, bool> _belongsToCurPapper = new Dictionary<AcadObject, bool>();
    /// <summary>
    /// True by default; while true, numbering also overwrites each room's RoomIndexD as well as its
    /// name.
    /// </summary>
    private bool _needRenumberIndex = true;
    private List<BuildingWrp> _buildings = new List<BuildingWrp>();
    /// <summary>
    /// Cleared and refilled on every GetBuildings or GetBuildingsForWizard call; NumberRooms walks
    /// whatever this list last held.
    /// </summary>
    private List<ScsFloorContour> _floorList = new List<ScsFloorContour>();
    private List<ScsRoomContour> _roomList = new List<ScsRoomContour>();
    private List<LightingAreaContour> _lightingAreaList = new List<LightingAreaContour>();

    public ScsRoomNumerator(AcadNet net = null)
    {
      // With no net given, a new one is created; every contour opened and every save goes through
      // this net.
      _net = net ?? AcadNet.NewNet();
    }

    private void PrepareShowWizard()
    {
      // A new wizard is made for each pass of ShowWizard, so no dialog state carries over between
      // passes.
      _roomNumberWizard = new RoomMgrWizard();
      // Parenting the dialog to the CAD window is best-effort: any exception is swallowed and the
      // dialog is shown without an owner.
      try
      {
        new WindowInteropHelper(_roomNumberWizard).Owner = ToolwareModule.AcadServices.Project.getCadWindowHandle();
      }
      catch (Exception)
      {
      }
      _roomNumberWizard.SetData(this);
    }

    internal List<ContourRootWrap> GetBuildingsForWizard()
    {
      // The paper id is read once, so every contour in this listing is compared against the same
      // paper.
      int curPaperId = ToolwareModule.AcadServices.Database.getCurrentPaperId();
      LoadRoomsAndFloorsAndLightingAreas();
      // This call comes after the lists are reloaded and before any floor's AreaObjects are read
      // below.
      ToolwareModule.AreaContourAttacher.AttachObjectsToFloor(_net, true);

      List<ScsRoomContour> usedRooms = new List<ScsRoomContour>();
      // The map goes from building index to floor number to floor contours. The sorted containers
      // order the result by building and then floor, while contours sharing one floor number keep
      // their load order.
      SortedDictionary<int, SortedList<int, List<ScsFloorContour>>> buildingMap = new SortedDictionary<int, SortedList<int, List<ScsFloorContour>>>();

      foreach (ScsFloorContour floor in _floorList)
      {
        int buildingIndex = floor.BuildingIndex;
        SortedList<int, List<ScsFloorContour>> floors;
        if (!buildingMap.ContainsKey(buildingIndex))
        {
          floors = new SortedList<int, List<ScsFloorContour>>();
          buildingMap.Add(buildingIndex, floors);
        }
        else
        {
          floors = buildingMap[buildingIndex];
        }

        List<ScsFloorContour> floorContours;
        if (floors.ContainsKey(floor.RoomFloor))
        {
          floorContours = floors[floor.RoomFloor];
        }
        else
        {
          floorContours = new List<ScsFloorContour>();
          floors.Add(floor.RoomFloor, floorContours);
        }
        floorContours.Add(floor);
        // Every room found inside a floor counts as used; only membership in this list matters, so
        // duplicates are harmless.
        usedRooms.AddRange(GetUsedRooms(floor, curPaperId));
      }

      List<ScsRoomContour> unusedRooms = new List<ScsRoomContour>();
      // Rooms found under no floor are gathered into a separate group.
      foreach (ScsRoomContour room in _roomList)
      {
        if (!usedRooms.Contains(room))
          unusedRooms.Add(room);
      }

      List<ContourRootWrap> result = new List<ContourRootWrap>();
      foreach (KeyValuePair<int, SortedList<int, List<ScsFloorContour>>> building in buildingMap)
      {
        ContourRootWrap buildingWrap = new ContourRootWrap(building.Key);
        foreach (KeyValuePair<int, List<ScsFloorContour>> floorPair in building.Value)
        {
          foreach (ScsFloorContour floor in floorPair.Value)
          {
            buildingWrap.AreaObjects.Add(floor);
            SetBelongsToCurPapper(floor, curPaperId);
          }
        }
        result.Add(buildingWrap);
      }

      // The parameterless root holds rooms outside every floor; like the lighting group below, it
      // is added only when it has at least one entry.
      ContourRootWrap unusedWrap = new ContourRootWrap();
      foreach (ScsRoomContour room in unusedRooms)
      {
        unusedWrap.AreaObjects.Add(room);
        SetBelongsToCurPapper(room, curPaperId);
      }
      if (unusedWrap.AreaObjects.Count != 0)
        result.Add(unusedWrap);

      ContourRootWrap lightingWrap = new ContourRootWrap("Зоны освещения");
      lightingWrap.ContourImage = Galmeria.ObjectLib.WireCommon.Images.LightingArea;
      foreach (LightingAreaContour lightingArea in _lightingAreaList)
      {
        lightingWrap.AreaObjects.Add(lightingArea);
        SetBelongsToCurPapper(lightingArea, curPaperId);
      }
      if (lightingWrap.AreaObjects.Count != 0)
        result.Add(lightingWrap);

      return result;
    }

    /// <summary>
    /// Returns the floor's room contours, ordered by ScsRoomContour's own default comparison, and
    /// records paper membership for each one; a null floor gives an empty list.
    /// </summary>
    private IEnumerable<ScsRoomContour> GetUsedRooms(ScsFloorContour floor, int curPaperId)
    {
      List<ScsRoomContour> result = new List<ScsRoomContour>();
      if (floor == null)
        return result;

      IAreaContour areaContour = floor;
      List<ScsRoomContour> rooms = new List<ScsRoomContour>();
      foreach (IAreaObject areaObject in areaContour.AreaObjects)
      {
        ScsRoomContour room = areaObject as ScsRoomContour;
        if (room != null)
          rooms.Add(room);
      }
      rooms.Sort();

      foreach (ScsRoomContour room in rooms)
      {
        result.Add(room);
        SetBelongsToCurPapper(room, curPaperId);
      }
      return result;
    }

    private void SetBelongsToCurPapper(AcadContour contour, int paperId)
    {
      // Only the first value per contour is stored, so a later call with another paper id leaves
      // the entry unchanged.
      if (!_belongsToCurPapper.ContainsKey(contour))
        _belongsToCurPapper[contour] = contour.AcId.paperId == paperId;
    }

    /// <summary>
    /// Answers from the cache filled by GetBuildingsForWizard; a null contour or one never listed
    /// gives false.
    /// </summary>
    public bool IsContourBelongsToCurPaper(AcadContour contour)
    {
      if (contour == null)
        return false;
      if (!_belongsToCurPapper.ContainsKey(contour))
        return false;
      return _belongsToCurPapper[contour];
    }

    /// <summary>
    /// The loop ends on Cancel, CALC_LIGHT or CalcLightPm. ProcessResult still runs for those
    /// results but matches none of its cases, while the numbering results do their work and then
    /// reopen a fresh wizard.
    /// </summary>
    public RoomMgrWizard.DlgResultEnum ShowWizard()
    {
      RoomMgrWizard.DlgResultEnum res;
      do
      {
        PrepareShowWizard();
        _roomNumberWizard.ShowDialog();
        res = _roomNumberWizard.DlgResult;
        ProcessResult(_roomNumberWizard);
      }
      while (res != RoomMgrWizard.DlgResultEnum.Cancel &&
             res != RoomMgrWizard.DlgResultEnum.CALC_LIGHT &&
             res != RoomMgrWizard.DlgResultEnum.CalcLightPm);
      return res;
    }

    /// <summary>
    /// Returns the contour selected in the most recent wizard, or null before the first ShowWizard.
    /// </summary>
    public AcadContour SelectedControur
    {
      get
      {
        if (_roomNumberWizard == null)
          return null;
        return _roomNumberWizard.SelectedContour;
      }
    }

    private void ProcessResult(RoomMgrWizard roomMgrWizard)
    {
      switch (roomMgrWizard.DlgResult)
      {
        case RoomMgrWizard.DlgResultEnum.AttachFloor:
          // Whole-project numbering runs only after a Yes answer; any other answer returns without
          // numbering, and the wizard reopens.
          if (GalvaRio.Utils.MessageBox.Show("Произвести привязку помещений для всего проекта?", "Привязка помещений",
                BvMessageBoxButton.YesNo, BvMessageBoxImage.Warning) != BvDialogResult.Yes)
            return;
          NumberRooms();
          break;

        case RoomMgrWizard.DlgResultEnum.AttachCustomFloor:
          NumberFloorRooms(roomMgrWizard.SelectedContour);
          break;

        case RoomMgrWizard.DlgResultEnum.AttachManualCustomFloor:
          NumberManualFloorRooms(roomMgrWizard.SelectedContour);
          break;
      }
    }

    /// <summary>
    /// Asks for a start number and numbers every room in the floor's AreaObjects from it. A contour
    /// that is not a floor, or a cancelled form, returns before anything is saved.
    /// </summary>
    private void NumberFloorRooms(AcadContour contour)
    {
      ScsFloorContour floor = contour as ScsFloorContour;
      if (floor == null)
        return;

      using (RoomStartNumberForm form = new RoomStartNumberForm())
      {
        if (form.ShowDialog() != DialogResult.OK)
          return;

        int startNum = form.RoomNumber;
        // A start number of zero or below becomes 1.
        if (startNum <= 0)
          startNum = 1;

        NumberFloorRooms(floor, startNum);
      }
      _net.SaveMeModifiedObjects();
    }

    /// <summary>
    /// Works like the automatic variant, except that the rooms come from a user selection and are
    /// numbered in the order they were picked. Selected objects that are not room contours are
    /// skipped, and the start number is used as entered, without the clamp to 1.
    /// </summary>
    private void NumberManualFloorRooms(AcadContour contour)
    {
      ScsFloorContour floor = contour as ScsFloorContour;
      if (floor == null)
        return;

      ToolwareModule.ArxService.acadConsoleWrite("\nНачать нумерацию с номера комнаты [Enter - 01]: ");
      using (RoomStartNumberForm form = new RoomStartNumberForm())
      {
        if (form.ShowDialog() != DialogResult.OK)
          return;

        int startNum = form.RoomNumber;
        GlobalId[] ids = ToolwareModule.AcadServices.Selection.selectWoSet("\nУкажите последовательность помещений для присоединения к этажу: ");

        List<ScsRoomContour> rooms = new List<ScsRoomContour>();
        foreach (GlobalId id in ids)
        {
          ScsRoomContour room = _net.OpenObject(id) as ScsRoomContour;
          if (room != null)
            rooms.Add(room);
        }
        NumberFloorRooms(floor, rooms, startNum);
      }
      _net.SaveMeModifiedObjects();
    }

    /// <summary>
    /// Numbers every floor from 1, using the floor list loaded by the last listing call; before any
    /// listing the list is empty and only the save runs.
    /// </summary>
    public void NumberRooms()
    {
      foreach (ScsFloorContour floor in _floorList)
        NumberFloorRooms(floor, 1);

      _net.SaveMeModifiedObjects();
    }

    /// <summary>
    /// Rooms are taken in AreaObjects order, unsorted, unlike in the listings.
    /// </summary>
    private void NumberFloorRooms(ScsFloorContour floor, int startNum)
    {
      List<ScsRoomContour> rooms = new List<ScsRoomContour>();
      IAreaContour areaContour = floor;
      foreach (IAreaObject areaObject in areaContour.AreaObjects)
      {
        ScsRoomContour room = areaObject as ScsRoomContour;
        if (room != null)
          rooms.Add(room);
      }
      NumberFloorRooms(floor, rooms, startNum);
    }

    public void NumberFloorRooms(ScsFloorContour floor, List<ScsRoomContour> rooms, int startNum)
    {
      // When startNum plus the room count exceeds 1000, no room is changed.
      if (startNum + rooms.Count > 1000)
        return;

      // The multiplier leaves room for the per-floor number below the floor digits. Floor 3 with
      // start 1 and five rooms gives 301 to 305, while floor 3 with start 1 and 150 rooms gives
      // 3001 to 3150.
      int multiplier = 100;
      if (rooms.Count + startNum <= 100)
        multiplier = 100;
      else if (rooms.Count + startNum <= 1000)
        multiplier = 1000;

      for (int index = 0; index < rooms.Count; index++)
      {
        ScsRoomContour room = rooms[index];
        room.RoomFloor = floor.RoomFloor;
        room.BuildingIndex = floor.BuildingIndex;

        // RoomIndexD follows the same formula as the name, so floor 3 with start 1 gives 301 while
        // NeedRenumberIndex is true.
        if (NeedRenumberIndex)
          room.RoomIndexD = floor.RoomFloor * multiplier + startNum;

        if (floor.RoomFloor != 0)
        {
          room.RoomName = (floor.RoomFloor * multiplier + startNum).ToString();
        }
        else
        {
          // Floor 0 would drop the floor digit, so the multiplier's leading 1 is added and then
          // replaced by 0. Start 1 with multiplier 100 gives "101", then "01", then "001", while
          // RoomIndexD stays 0*100+1 = 1.
          room.RoomName = (multiplier + startNum).ToString();
          room.RoomName = room.RoomName.Remove(0, 1);
          room.RoomName = "0" + room.RoomName;
        }

        // startNum advances per room, so rooms get consecutive numbers in list order. Modify is
        // called on each room before the caller's SaveMeModifiedObjects.
        startNum++;
        room.Modify();
      }
    }

    public bool NeedRenumberIndex
    {
      get { return _needRenumberIndex; }
      set { _needRenumberIndex = value; }
    }

    /// <summary>
    /// Builds tree items with the same grouping as GetBuildingsForWizard: one BuildingWrp per
    /// building index holds its floor items, each floor holds its sorted rooms, and a final node
    /// gathers rooms outside every floor when any exist. Unlike the wizard listing, it has no
    /// lighting-area group and leaves the paper cache untouched.
    /// </summary>
    internal List<BuildingWrp> GetBuildings()
    {
      int curPaperId = ToolwareModule.AcadServices.Database.getCurrentPaperId();
      LoadRoomsAndFloorsAndLightingAreas();
      ToolwareModule.AreaContourAttacher.AttachObjectsToFloor(_net, true);

      List<ScsRoomContour> usedRooms = new List<ScsRoomContour>();
      SortedDictionary<int, SortedList<int, List<AcadContourTreeItem>>> buildingMap = new SortedDictionary<int, SortedList<int, List<AcadContourTreeItem>>>();

      foreach (ScsFloorContour floor in _floorList)
      {
        int buildingIndex = floor.BuildingIndex;
        SortedList<int, List<AcadContourTreeItem>> floors;
        if (!buildingMap.ContainsKey(buildingIndex))
        {
          floors = new SortedList<int, List<AcadContourTreeItem>>();
          buildingMap.Add(buildingIndex, floors);
        }
        else
        {
          floors = buildingMap[buildingIndex];
        }

        List<AcadContourTreeItem> floorItems;
        if (floors.ContainsKey(floor.RoomFloor))
        {
          floorItems = floors[floor.RoomFloor];
        }
        else
        {
          floorItems = new List<AcadContourTreeItem>();
          floors.Add(floor.RoomFloor, floorItems);
        }

        AcadContourTreeItem floorItem = new AcadContourTreeItem(floor, curPaperId);
        // BuildFloorChildrens adds each of the floor's rooms both as a child item and to
        // usedRooms, which drives the unused-room split below.
        BuildFloorChildrens(floorItem, usedRooms, curPaperId);
        floorItems.Add(floorItem);
      }

      List<ScsRoomContour> unusedRooms = new List<ScsRoomContour>();
      foreach (ScsRoomContour room in _roomList)
      {
        if (!usedRooms.Contains(room))
          unusedRooms.Add(room);
      }

      List<BuildingWrp> result = new List<BuildingWrp>();
      foreach (KeyValuePair<int, SortedList<int, List<AcadContourTreeItem>>> building in buildingMap)
      {
        BuildingWrp buildingWrp = new BuildingWrp(building.Key);
        foreach (KeyValuePair<int, List<AcadContourTreeItem>> floorPair in building.Value)
        {
          foreach (AcadContourTreeItem floorItem in floorPair.Value)
            buildingWrp.Children.Add(floorItem);
        }
        result.Add(buildingWrp);
      }

      BuildingWrp unusedWrp = new BuildingWrp();
      foreach (ScsRoomContour room in unusedRooms)
      {
        AcadContourTreeItem roomItem = new AcadContourTreeItem(room, curPaperId);
        unusedWrp.Children.Add(roomItem);
      }
      if (unusedWrp.Children.Count != 0)
        result.Add(unusedWrp);

      return result;
    }

    /// <summary>
    /// Loads the bank, then clears and refills the three lists from bank collections selected by
    /// numeric codes; ids that do not open as the expected contour type are skipped.
    /// </summary>
    private void LoadRoomsAndFloorsAndLightingAreas()
    {
      ToolwareModule.AcadServices.Bank.loadBank();
      GlobalId[] roomIds = ToolwareModule.AcadServices.Bank.getBankColl(2038);
      GlobalId[] floorIds = ToolwareModule.AcadServices.Bank.getBankColl(2047);
      GlobalId[] lightingAreaIds = ToolwareModule.AcadServices.Bank.getBankColl(2097);

      _floorList.Clear();
      foreach (GlobalId id in floorIds)
      {
        ScsFloorContour floor = _net.OpenObject(id) as ScsFloorContour;
        if (floor != null)
          _floorList.Add(floor);
      }

      _roomList.Clear();
      foreach (GlobalId id in roomIds)
      {
        ScsRoomContour room = _net.OpenObject(id) as ScsRoomContour;
        if (room != null)
          _roomList.Add(room);
      }

      _lightingAreaList.Clear();
      foreach (GlobalId id in lightingAreaIds)
      {
        LightingAreaContour lightingArea = _net.OpenObject(id) as LightingAreaContour;
        if (lightingArea != null)
          _lightingAreaList.Add(lightingArea);
      }
    }

    /// <summary>
    /// An item whose RealObject is not a floor gets no children and adds nothing to usedRooms.
    /// </summary>
    private static void BuildFloorChildrens(AcadContourTreeItem item, List<ScsRoomContour> usedRooms, int curPaperId)
    {
      ScsFloorContour floor = item.RealObject as ScsFloorContour;
      if (floor == null)
        return;

      IAreaContour areaContour = floor;
      List<ScsRoomContour> rooms = new List<ScsRoomContour>();
      foreach (IAreaObject areaObject in areaContour.AreaObjects)
      {
        ScsRoomContour room = areaObject as ScsRoomContour;
        if (room != null)
          rooms.Add(room);
      }
      rooms.Sort();

      foreach (ScsRoomContour room in rooms)
      {
        AcadContourTreeItem roomItem = new AcadContourTreeItem(room, curPaperId);
        item.Children.Add(roomItem);
        usedRooms.Add(room);
      }
    }

    public List<BuildingWrp> Buildings
    {
      get { return _buildings; }
    }

    /// <summary>
    /// Rooms order by RoomIndexDPrp and floors by floor number; anything else gets double.MaxValue
    /// and so sorts after both.
    /// </summary>
    private static double GetOrder(object areaContour)
    {
      ScsRoomContour room = areaContour as ScsRoomContour;
      if (room != null)
        return room.RoomIndexDPrp;

      ScsFloorContour floor = areaContour as ScsFloorContour;
      return floor != null ? floor.RoomFloor : double.MaxValue;
    }

    /// <summary>
    /// Orders by GetOrder and falls back to ContourName when two orders are equal. A floor numbered
    /// 3 orders as 3 and a room whose RoomIndexDPrp is 301 orders as 301, so the floor comes first,
    /// and two floors both numbered 2 are ordered by name.
    /// </summary>
    public static Comparison<object> RoomMgrContourComparison
    {
      get
      {
        return (obj1, obj2) =>
        {
          double order1 = GetOrder(obj1);
          double order2 = GetOrder(obj2);

          if (order1 == order2)
          {
            return (obj1 as IRoomMgrContour).ContourName.CompareTo((obj2 as IRoomMgrContour).ContourName);
          }

          return order1.CompareTo(order2);
        };
      }
    }
  }
}
