/*
 * Assigns building, floor and room marks and running numbers to the marked objects of a drawing
 * net. MarkObjects calls the floor attacher, then FillModel builds a ProjectData tree of
 * buildings, floors, rooms and lighting-area territories from the net's floor contours, sorts it,
 * and collects each distinct marked object type. Marks are then reset and the tree is walked once
 * per type. In each walk, rooms and territories gather and number their objects, and each level
 * above concatenates its children's lists and numbers them again, so numbering restarts at 1 for
 * every type. The tree lives only for one MarkObjects call.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Galmeria.Acad;
using Galmeria.CAE;
using Galmeria.Common.Nets;
using static Galmeria.Acad.ToolwareModule;
using Galmeria.Electrica;
using Galmeria.CAE.MarkService;
namespace Galmeria.SCS
{
  public class BuildingMark
  {
    /// <summary>
    /// Tree built by FillModel and walked by ProcessModel; null outside a MarkObjects call.
    /// </summary>
    private ProjectData _data;
    /// <summary>
    /// Distinct runtime types of the marked objects, in first-seen order; each one gets its own
    /// numbering pass.
    /// </summary>
    private List<Type> _types;

    /// <summary>
    /// FillModel must run before the reset loop because it fills AllObjects. The reset gives every
    /// object known default marks and clears its room and floor links. An object that lies outside
    /// every room and lighting area keeps these defaults instead of marks from an earlier run.
    /// </summary>
    public void MarkObjects(AcadNet net)
    {
      try
      {
        AreaContourAttacher.AttachObjectsToFloor(net, false);
        FillModel(net);
        foreach (IBuildingInfoMark mark in _data.AllObjects)
        {
          mark.RoomObj = null;
          mark.FloorObj = null;
          mark.BuildinkMark = "B";
          mark.FloorMark = "F";
          mark.RoomMark = "R";
          mark.NumberInBuildingMark = "NB";
          mark.NumberInFloorMark = "NF";
          mark.NumberInRoomMark     = "NR";
        }

        // Each pass clears and refills every level's object list, so counters start again at 1 for
        // each type. Example: two objects of type A and three of type B get project numbers 1, 2
        // and 1, 2, 3.
        foreach (Type type in _types)
        {
          _data.ProcessModel(type);
        }
      }
      finally
      {
        // Dropped even when marking throws, so the instance holds no model between calls and the
        // next call starts from a fresh FillModel.
        _data = null;
        _types = null;
      }
    }


    /// <summary>
    /// Creates a fresh ProjectData and type list on each call. The floor-contour check and the
    /// marked-object check run independently for every node.
    /// </summary>
    private void FillModel(AcadNet net)
    {
      _data = new ProjectData();
      _types = new List<Type>();
      foreach(var item in net.Nodes)
      {
        if(item is ScsFloorContour)
        {
          _data.AddFloor(item as ScsFloorContour);
        }

        if (item is IBuildingInfoMark)
        {
          _data.AllObjects.Add(item as IBuildingInfoMark);
          // Keeps one entry per runtime type, so no type is processed twice.
          if(! _types.Contains(item.GetType()))
          {
            _types.Add(item.GetType());
          }
        }
      }

      // Sorting happens once here, before any ProcessModel pass, so every per-type pass walks
      // buildings, floors and rooms in the same order.
      _data.DoSort();
    }

    #region Nested type: Building
    /// <summary>
    /// One building's floors, grouped by ScsFloorContour.BuildingIndex; buildings are ordered by
    /// Number.
    /// </summary>
    private class Building : IComparable<Building>
    {
      private int _number;
      public int Number
      {
        get { return _number; }
        set { _number = value; }
      }

      private List<Floor> _floors = new List<Floor>();
      public List<Floor> Floors
      {
        get { return _floors; }
      }

      private List<IBuildingInfoMark> _buildingObjects = new List<IBuildingInfoMark>();
      public List<IBuildingInfoMark> BuildingObjects
      {
        get { return _buildingObjects; }
      }

      /// <summary>
      /// Floors are processed first so their FloorObjects are current, then concatenated in floor
      /// order and numbered across the building. Example: floor 1 holds 2 objects and floor 2 holds
      /// 3, so building numbers run 1 to 5 and floor 2's objects get 3, 4 and 5.
      /// </summary>
      internal void ProcessModel(Type markType)
      {
        BuildingObjects.Clear();
        foreach (Floor floor in _floors)
        {
          floor.ProcessModel(markType);
          BuildingObjects.AddRange(floor.FloorObjects);
        }

        int i = 1;
        foreach (IBuildingInfoMark obj in BuildingObjects)
        {
          obj.BuildinkMark = Number.ToString();
          // An IMultipleMarkObject takes ObjectsCount consecutive numbers, one per sub-object
          // index j, written through MultipleMarkUtil under the named mark property. With i at 4
          // and ObjectsCount 3 it receives 4, 5 and 6, and the next object gets 7; with
          // ObjectsCount 0 it takes no number.
          var multipleMarkObj = obj as IMultipleMarkObject;
          if (multipleMarkObj != null)
          {
            for(int j = 0; j < multipleMarkObj.ObjectsCount; j++)
            {
              MultipleMarkUtil.AddMarkData(multipleMarkObj, "NumberInBuildingMark", j, i);
              i++;
            }
          }
          else
          {
            obj.NumberInBuildingMark = i.ToString();
            i++;
          }
        }
      }

      int IComparable<Building>.CompareTo(Building other)
      {
        return Number.CompareTo(other.Number); 
      }

      /// <summary>
      /// Sorts floors by RoomFloor, then each floor's rooms. List.Sort is not stable, so floors
      /// with equal RoomFloor have no fixed order.
      /// </summary>
      internal void DoSort()
      {
        _floors.Sort();
        foreach (Floor floor in _floors)
        {
         floor.DoSort(); 
        }
      }
    }
    #endregion


    #region Nested type: ProjectData
    /// <summary>
    /// Root of the tree: the buildings plus a flat list of every marked object found in the net.
    /// </summary>
    private class ProjectData
    {
      private List<Building> _buildings = new List<Building>();
      public List<Building> Buildings
      {
        get { return _buildings; }
      }

      private List<IBuildingInfoMark> _allObjects = new List<IBuildingInfoMark>();
      public List<IBuildingInfoMark> AllObjects
      {
        get { return _allObjects; }
      }

      /// <summary>
      /// Concatenation of all buildings' objects in building, floor and room order; each
      /// ProcessModel call rebuilds it.
      /// </summary>
      private List<IBuildingInfoMark> _allOrderedObjects = new List<IBuildingInfoMark>();
      public List<IBuildingInfoMark> AllOrderedObjects
      {
        get { return _allOrderedObjects; }
      }

      /// <summary>
      /// Rooms and territories are built when the floor is added, so the room set stays fixed for
      /// every later pass.
      /// </summary>
      internal void AddFloor(ScsFloorContour scsFloorContour)
      {
        Building building = GetBuildings(scsFloorContour.BuildingIndex);

        Floor floor = new Floor(scsFloorContour);
        floor.BuildRooms();

        building.Floors.Add(floor);
      }

      /// <summary>
      /// Find-or-create by BuildingIndex, so floors sharing an index land in one building. A new
      /// building is appended here and ordered later by DoSort.
      /// </summary>
      private Building GetBuildings(int buildingIndex)
      {
        foreach(Building item in _buildings)
        {
          if(item.Number == buildingIndex)
          {
            return item;
          }
        }

        var newBuilding = new Building();
        newBuilding.Number = buildingIndex;
        
        _buildings.Add(newBuilding);
        return newBuilding;
      }

      /// <summary>
      /// Entry point of one pass. Buildings fill their lists bottom-up, then project-wide numbering
      /// runs over all of them and writes NumberInProjectMark the same way the levels below write
      /// theirs.
      /// </summary>
      internal void ProcessModel(Type markType)
      {
        _allOrderedObjects.Clear();
        foreach (Building building in _buildings)
        {
          building.ProcessModel(markType);
          _allOrderedObjects.AddRange(building.BuildingObjects);
        }

        int i = 1;
        foreach (IBuildingInfoMark obj in _allOrderedObjects)
        {
          var multipleMarkObj = obj as IMultipleMarkObject;
          if (multipleMarkObj != null)
          {
            for (int j = 0; j < multipleMarkObj.ObjectsCount; j++)
            {
              MultipleMarkUtil.AddMarkData(multipleMarkObj, "NumberInProjectMark", j, i);
              i++;
            }
          }
          else
          {
            obj.NumberInProjectMark = i.ToString();
            i++;
          }
        }
      }

      internal void DoSort()
      {
        _buildings.Sort();
        foreach (Building building in _buildings)
        {
          building.DoSort();
        }
      }

    }
    #endregion


    #region Nested type: Floor
    /// <summary>
    /// One floor contour with the room contours and lighting-area territories taken from its
    /// AreaObjects.
    /// </summary>
    private class Floor : IComparable<Floor>
    {
      private ScsFloorContour _floor;
      private List<Room> _rooms = new List<Room>();

      public Floor(ScsFloorContour contour)
      {
        _floor = contour;
      }

      public List<Room> Rooms
      {
        get { return _rooms; }
        set { _rooms = value; }
      }

      private List<Territory> _territories = new List<Territory>();
      public List<Territory> Territories
      {
        get { return _territories; }
        set { _territories = value; }
      }
      private List<IBuildingInfoMark> _floorObjects = new List<IBuildingInfoMark>();
      public List<IBuildingInfoMark> FloorObjects
      {
        get { return _floorObjects; }
      }
      public ScsFloorContour FloorObj
      {
        get { return _floor; }
      }

      /// <summary>
      /// Area objects that are neither ScsRoomContour nor LightingAreaContour are ignored. A second
      /// call would add the rooms again; AddFloor calls it once for each new Floor.
      /// </summary>
      internal void BuildRooms()
      {
        foreach (var areaObj in _floor.AreaObjects)
        {
          if (areaObj is ScsRoomContour)
          {
            var scsRoomContour = areaObj as ScsRoomContour;
            var room = new Room(scsRoomContour);
            _rooms.Add(room);
          }
          else if (areaObj is LightingAreaContour)
          {
            var scsRoomContour = areaObj as LightingAreaContour;
            var room = new Territory(scsRoomContour);
            _territories.Add(room);

          }
        }
      }

      /// <summary>
      /// Room objects enter the list first and territory objects after them, so within a floor room
      /// objects get lower numbers. FloorObj, and FloorMark from the contour's RoomFloor, are set
      /// here for every collected object.
      /// </summary>
      internal void ProcessModel(Type markType)
      {
        FloorObjects.Clear();
        foreach (Room item in _rooms)
        {
          item.ProcessModel(markType);
          FloorObjects.AddRange(item.RoomObjects);
        }
        foreach (Territory item in _territories)
        {
          item.ProcessModel(markType);
          FloorObjects.AddRange(item.AreaObjects);
        }

        int i = 1;
        foreach (IBuildingInfoMark obj in FloorObjects)
        {
          obj.FloorObj = FloorObj;
          obj.FloorMark = FloorObj.RoomFloor.ToString();
          var multipleMarkObj = obj as IMultipleMarkObject;
          if (multipleMarkObj != null)
          {
            for (int j = 0; j < multipleMarkObj.ObjectsCount; j++)
            {
              MultipleMarkUtil.AddMarkData(multipleMarkObj, "NumberInFloorMark", j, i);
              i++;
            }
          }
          else
          {
            obj.NumberInFloorMark = i.ToString();
            i++;
          }
        }
      }

      int IComparable<Floor>.CompareTo(Floor other)
      {
        return FloorObj.RoomFloor.CompareTo(other.FloorObj.RoomFloor);
      }

      /// <summary>
      /// Territories are not sorted here; they keep the order found in the contour's AreaObjects.
      /// </summary>
      internal void DoSort()
      {
        _rooms.Sort();
      }
    }
    #endregion


    #region Nested type: Room
    /// <summary>
    /// One room contour: the lowest level, where objects are gathered and first numbered.
    /// </summary>
    private class Room : IComparable<Room>
    {
      private ScsRoomContour _room;
      private List<IBuildingInfoMark> _roomObjects = new List<IBuildingInfoMark>();

      public Room(ScsRoomContour contour)
      {
        _room = contour;
      }

      public List<IBuildingInfoMark> RoomObjects
      {
        get { return _roomObjects; }
      }
      public ScsRoomContour RoomObj
      {
        get { return _room; }
      }

      /// <summary>
      /// A resolver from the mark service, when present, decides what to add for each area object
      /// and replaces the type filter. Without one, only objects whose runtime type equals markType
      /// are kept, so subclasses are excluded. The room-object order service sorts the list before
      /// numbering, and that order flows up into the floor, building and project numbers.
      /// </summary>
      internal void ProcessModel(Type markType)
      {
        RoomObjects.Clear();
        var resolver = ScsWireCommonModule.BuildingMarkService.GetResolver(markType);
        var room = RoomObj as IAreaContour;
        foreach (var obj in room.AreaObjects)
        {
          if (resolver != null)
          {
            resolver.ProcessAreaObject(obj, RoomObjects);
            continue;
          }
          if (obj is IBuildingInfoMark && obj.GetType() == markType)
          {
            RoomObjects.Add(obj as IBuildingInfoMark);
          }
        }  
        ScsWireCommonModule.RoomObjectOrderService.SortRoomObjects(RoomObjects);

        int i = 1;
        foreach (IBuildingInfoMark obj in RoomObjects)
        {
          obj.RoomObj = RoomObj;
          obj.RoomMark = RoomObj.RoomName;
          
          var multipleMarkObj = obj as IMultipleMarkObject;
          if(multipleMarkObj != null)
          {
            for (int j = 0; j < multipleMarkObj.ObjectsCount; j++)
            {
              MultipleMarkUtil.AddMarkData(multipleMarkObj, "NumberInRoomMark", j, i);
              i++;
            }
          }
          else
          {
            obj.NumberInRoomMark = i.ToString();
            i++;
          }
        }
      }

      int IComparable<Room>.CompareTo(Room other)
      {
        return RoomObj.RoomIndexD.CompareTo(other.RoomObj.RoomIndexD);
      }
    }
    #endregion


    #region Nested type: Territory
    /// <summary>
    /// A lighting-area contour on a floor, numbered like a room for the objects that lie in no
    /// room.
    /// </summary>
    private class Territory : IComparable<Territory>
    {
      private LightingAreaContour _contour;
      private List<IBuildingInfoMark> _areaObjects = new List<IBuildingInfoMark>();

      public Territory(LightingAreaContour contour)
      {
        _contour = contour;
      }

      public List<IBuildingInfoMark> AreaObjects
      {
        get { return _areaObjects; }
      }
      public LightingAreaContour Contour
      {
        get { return _contour; }
      }

      internal void ProcessModel(Type markType)
      {
        AreaObjects.Clear();

        var resolver = ScsWireCommonModule.BuildingMarkService.GetResolver(markType);
        var room = Contour as IAreaContour;
        foreach (var obj in room.AreaObjects)
        {
          if (resolver != null)
          {
            resolver.ProcessAreaObject(obj, AreaObjects);
            continue;
          }
          // Without a resolver, an object inside any ScsRoomContour is skipped because its Room
          // already collects it, which keeps it from entering the floor list twice.
          if (obj is IBuildingInfoMark)
          {
            bool isArea = false;
            foreach (var item in obj.AreaContours)
            {
              if (item is ScsRoomContour)
              {
                isArea = true;
              }
            }
            if (!isArea && obj.GetType() == markType)
            {
              AreaObjects.Add(obj as IBuildingInfoMark);
            }
          }
        }

        ScsWireCommonModule.RoomObjectOrderService.SortRoomObjects<IBuildingInfoMark>(AreaObjects);

        int i = 1;
        foreach (IBuildingInfoMark obj in AreaObjects)
        {
          // Territories set RoomMark from AreaName but do not touch RoomObj.
          obj.RoomMark = Contour.AreaName;

          var multipleMarkObj = obj as IMultipleMarkObject;
          if (multipleMarkObj != null)
          {
            for (int j = 0; j < multipleMarkObj.ObjectsCount; j++)
            {
              MultipleMarkUtil.AddMarkData(multipleMarkObj, "NumberInRoomMark", j, i);
              i++;
            }
          }
          else
          {
            obj.NumberInRoomMark = i.ToString();
            i++;
          }
        }
      }

      /// <summary>
      /// Compares area names with culture-sensitive string comparison; a null AreaName on this side
      /// throws.
      /// </summary>
      int IComparable<Territory>.CompareTo(Territory other)
      {
        return Contour.AreaName.CompareTo(other.Contour.AreaName);
      }
    }
    #endregion
  }
}
