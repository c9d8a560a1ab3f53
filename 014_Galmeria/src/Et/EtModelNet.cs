/*
 * Extends EtModel with a tree of buildings, floors and room contour items, plus flat lists of room
 * slave and room slave port items. Buildings, floors and room contour items are looked up by index
 * or contour and created on first request, so repeated calls return the same item. A building that
 * reports its children empty is removed from the building list, and a Remove change on that list
 * detaches the handler again. FreeNodeEvents and FreeRoomEvents release events on the nodes and on
 * the room items held in the three lists.
 */
using System;
using System.Collections.Generic;
using Galmeria.Acad;
using Galmeria.CAE;
using Galmeria.Common;
using Galmeria.Common.Nets;
using Galmeria.SCS;
using Galmeria.SCS.RoomServices;
using Galmeria.Studio;
using Galmeria.Studio.Tree;
using Galmeria.Reflection;

namespace Galmeria.Et
{
	class EtModelNet :EtModel
	{
		public EtModelNet()
		{
			// One stored delegate is attached to each new building and detached when the building
			// leaves the list.
			_buildingFloorEmpty = OnBuildingItemChildrenEmpty;
			_buildingItems.CollectionChanged += OnBuildingItemsCollectionChanged;
		}

        public ShowObjectsOnPlanDelegate ShowObjectsOnPlan { get; set; }

        public RoomContourItem CreateRoomContourItem(ScsRoomContour room)
		{
            // A null contour yields a fresh item that is neither cached nor placed on a floor.
            if (room == null) return new RoomContourItem(null);
		    return GetRoomItem(room);
		}

		public RoomSlaveItem CreateRoomSlaveItem(IRoomSlave roomSlave)
		{
			var item = new RoomSlaveItem(roomSlave);
		    item.EtModelNet = this;
			_roomSlaveItems.Add(item);
			item.Build();
			
			return item;
		}

		public RoomSlavePortItem CreateRoomSlavePortItem(AcadObject roomSlavePort)
		{
		    RoomSlavePortItem item = new RoomSlavePortItem(roomSlavePort);
		    _roomSlavePortItems.Add(item);
		    item.Build();

		    return item;
		}

		public void FreeNodeEvents()
		{
		    foreach (EtNode etNode in EtNodes)
		    {
		        etNode.FreeEvents();
		    }

			FreeRoomEvents();
		}

		public void FreeRoomEvents()
		{
			foreach (RoomSlaveItem roomSlaveItem in _roomSlaveItems)
			{
				roomSlaveItem.Free();
			}
			foreach (RoomSlavePortItem roomSlaveItem in _roomSlavePortItems)
			{
				roomSlaveItem.Free();
			}
			foreach (RoomContourItem roomSlaveItem in _roomContourItems)
			{
				roomSlaveItem.Free();
			}

		}

		/// <summary>
		/// This is a linear search by BuildingIndex; on a miss the new building is added and
		/// subscribed, so asking for building 2 twice creates it only once.
		/// </summary>
		public BuildingItem GetBuildingItem(int buildingIndex)
		{
			foreach (BuildingItem building in _buildingItems)
			{
				if (building.BuildingIndex == buildingIndex) return building;
			}
			BuildingItem res = new BuildingItem(buildingIndex);
			_buildingItems.Add(res);
			res.ChildrenEmpty += _buildingFloorEmpty;
			
			return res;
		}

		public FloorItem GetFloorItem(int buildingIndex, int floorIndex)
		{
			BuildingItem building = GetBuildingItem(buildingIndex);
			return GetFloorItem(building, floorIndex);
		}

		public FloorItem GetFloorItem(BuildingItem building, int floorIndex)
		{
			foreach (FloorItem floor in building.Floors)
			{
				// Floors are matched by Name, which FloorItem sets to the index text, so floor 3
				// matches "3".
				if (floor.Name == floorIndex.ToString()) return floor;
			}
			FloorItem res = new FloorItem(floorIndex);
			building.Floors.Add(res);
			
			return res;	
		}

		public void ClearBuildings()
		{
			// Every cached room contour item is freed and dropped, so later requests build new
			// items.
			_buildingItems.Clear();
			foreach (RoomContourItem roomItem in _roomContourItems)
			{
				roomItem.Free();
			}
			_roomContourItems.Clear();
		}

		public ItemList<BuildingItem> Buildings
		{
			get { return _buildingItems; }
		}

		private void OnBuildingItemChildrenEmpty(object sender, EventArgs e)
		{
			BuildingItem bi = sender as BuildingItem;
			// Senders that are not a BuildingItem are ignored.
			if (bi == null) return;
			_buildingItems.Remove(bi);
		}

		private void OnBuildingItemsCollectionChanged(object sender, ItemCollectionChangeEventArgs e)
		{
			BuildingItem bi = e.Element as BuildingItem;
			if (e.Action == ItemCollectionChangeAction.Remove && bi != null)
			{
				bi.ChildrenEmpty -= _buildingFloorEmpty;
			}
		}

		private EventHandler _buildingFloorEmpty;

		private RoomContourItem GetRoomItem(ScsRoomContour room)
		{
			// The floor, and its building if needed, is created when missing, even if the room
			// item already exists.
			FloorItem floor = GetFloorItem(room.BuildingIndex, room.RoomFloor);
			foreach (RoomContourItem item in _roomContourItems)
			{
				// An item already built for this contour only refreshes its devices and is
				// returned as is.
				if (item.RoomContour == room)
				{
                    item.BuildDevices();
				    return item;
				}
			}
			var newItem = new RoomContourItem(room);
            newItem.EtModelNet = this;
			// A new item is built, placed under its floor and cached, so later calls with the same
			// contour find it.
			newItem.Build();
			floor.Rooms.Add(newItem);
			_roomContourItems.Add(newItem);

			return newItem;
		}

		private List<EtNode> _changedObjects = new List<EtNode>();
		private ItemList<BuildingItem> _buildingItems = new ItemList<BuildingItem>();
		private List<RoomSlaveItem> _roomSlaveItems = new List<RoomSlaveItem>();
		private List<RoomSlavePortItem> _roomSlavePortItems = new List<RoomSlavePortItem>();
        private List<RoomContourItem> _roomContourItems =  new List<RoomContourItem>();
	}
}
