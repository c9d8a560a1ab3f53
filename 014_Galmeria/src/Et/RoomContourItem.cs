/*
 * Shows one room contour as a tree node, and owns the room-slave items beneath it. A null room
 * stands for the group of items with no room. Build copies the caption and image from the room,
 * then subscribes to the room's change event, then rebuilds the children from the room's port
 * slaves through EtModelNet's factory. When the room changes, the node updates its text. If the
 * room's building or floor index no longer matches the floor item above it, the node moves under
 * the matching floor item. Free removes the handler that Init attached.
 */
using System;
using System.Collections.Generic;
using Galmeria.Acad;
using Galmeria.CAE;
using Galmeria.SCS;
using Galmeria.Studio.Tree;

namespace Galmeria.Et
{
	class RoomContourItem : ItemComposite
	{
		/// <summary>
		/// Holds the delegate that Init attached. Free treats a non-null value as proof that a
		/// subscription exists.
		/// </summary>
		private EventHandler _objectChanged;
		private ScsRoomContour _room;
		private EtModelNet _etModelNet;

		protected override IItemCollection<IItem> CreateItemCollection()
		{
			// The children collection is typed for RoomSlaveItem, and RoomSlaves casts it back to
			// that type.
			return new ItemCollection<RoomSlaveItem>(this);
		}

		public RoomContourItem(ScsRoomContour room)
		{
			_room = room;
			IsCategorized = true;
			// A node without a room gets only this description. GetMenuItems returns an empty list
			// for it, and Build does nothing.
			if (_room == null)
			{
				Description = "Без помещения";
			}
		}

		public override List<Galmeria.Studio.Tree.ContextMenuCommandItem> GetMenuItems(bool isReadOnly)
		{
			List<Galmeria.Studio.Tree.ContextMenuCommandItem> items = new List<Galmeria.Studio.Tree.ContextMenuCommandItem>();
			if (_room == null)
			{
				return items;
			}
			// The plan command is offered only when a handler is registered on
			// EtModelNet.ShowObjectsOnPlan.
			if (EtModelNet.ShowObjectsOnPlan != null)
			{
				Galmeria.Studio.Tree.ContextMenuCommandItem item = new ContextMenuCommandItem("Показать на плане");
				item.ClickDelegate = delegate(MenuItemClickEventArgs e)
					{
						EtModelNet.ShowObjectsOnPlan(new List<AcadNode>() { _room });
					};
				item.Image = Galmeria.ObjectLib.WireCommon.Images.ShowObjectsOnPlan;
				items.Add(item);
			}
			return items;
		}

		public void Build()
		{
			if (_room == null)
			{
				return;
			}

			Description = "Комната:" + Environment.NewLine + _room.TitleName;
			Image = _room.Image;
			Text = _room.TitleName;
			Init();

			BuildDevices();
		}

		public void BuildDevices()
		{
			// The collection is cleared first, so calling this again replaces the children instead
			// of adding duplicates.
			RoomSlaves.Clear();
			foreach (IPortSlave dbItem in ((IPort)_room).Slaves)
			{
				IRoomSlave roomSlave = dbItem as IRoomSlave;
				// Slaves that are not IRoomSlave, or that have no category, get no tree item.
				if (roomSlave == null || roomSlave.Category == null)
				{
					continue;
				}
				// EtModelNet is dereferenced here without a null check, so it has to be set before
				// Build whenever the room has qualifying slaves.
				RoomSlaveItem item = _etModelNet.CreateRoomSlaveItem(roomSlave);
				RoomSlaves.Add(item);
			}
		}

		private void Init()
		{
			_objectChanged = OnRoomChanged;
			_room.ObjectChanged += _objectChanged;
		}

		private void OnRoomChanged(object sender, EventArgs e)
		{
			Text = _room.TitleName;
			if (_etModelNet != null)
			{
				if (Building != null)
				{
					// The room has moved to another building. The node leaves its current parent
					// and is placed under the floor item of the new building. The return skips the
					// floor check below.
					if (Building.BuildingIndex != _room.BuildingIndex)
					{
						Parent.Children.Remove(this);
						FloorItem floorItem = _etModelNet.GetFloorItem(_room.BuildingIndex, _room.RoomFloor);
						Parent = floorItem;
						return;
					}
				}
				if ((Building != null) && (Floor != null))
				{
					// Same building, different floor: the node is re-parented to that building's
					// floor item for the room's new floor.
					if (_room.RoomFloor != Floor.FloorIndex)
					{
						FloorItem floorItem = _etModelNet.GetFloorItem(Building, _room.RoomFloor);
						Parent = floorItem;
					}
				}
			}
		}

		public void Free()
		{
			if (_objectChanged != null)
			{
				_room.ObjectChanged -= _objectChanged;
			}
		}

		public ScsRoomContour RoomContour
		{
			get
			{
				return _room;
			}
		}

		public ItemCollection<RoomSlaveItem> RoomSlaves
		{
			get
			{
				return Children as ItemCollection<RoomSlaveItem>;
			}
		}

		public EtModelNet EtModelNet
		{
			get
			{
				return _etModelNet;
			}
			set
			{
				_etModelNet = value;
			}
		}

		public FloorItem Floor
		{
			get
			{
				return Parent as FloorItem;
			}
		}

		public BuildingItem Building
		{
			get
			{
				// Null whenever the parent is not a FloorItem.
				if (Floor != null)
				{
					return Floor.Building;
				}
				return null;
			}
		}
	}
}
