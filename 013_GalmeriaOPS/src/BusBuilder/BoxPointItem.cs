/*
 * Follows a cable route through a junction box, one contact group at a time. GetNextObjcet picks
 * an opposite group, either the first one in separate-return mode or the one leading to the
 * unrouted device with the lowest TrainNumber. It then turns a link on that group into the next
 * point: a BusPointItem for a slot socket or a BoxPointItem for a chained box group. GetReturnWay
 * instead picks the group leading to a given device. Both store the chosen group in
 * NextContactGroup.
 */
using System;
using System.Collections.Generic;
using Galmeria.Acad;
using Galmeria.Data;
using Galmeria.OPS.Box;
using Galmeria.Studio.Attributes;
using Galmeria.Studio.Tree;

namespace Galmeria.OPS.BusBuilder
{
	public sealed class BoxPointItem : PointItem
	{
		/// <summary>
		/// Static and shared by every instance, so devices listed here are excluded by
		/// GetNextObjcet across all traversals.
		/// </summary>
		private static readonly List<IAcadObject> _routedList = new List<IAcadObject>();

		public static List<IAcadObject> RoutedList
		{
			get { return _routedList; }
		}

		/// <summary>
		/// Box is MainObject cast to OpsBox, so it is null when the owning device is not an OpsBox.
		/// </summary>
		public BoxPointItem( OpsBoxContactGroup contactGroup, IAcadObject prevObject )
		{
			ContactGroup = contactGroup;
			MainObject = contactGroup.MainAcadNodeOwner as OpsDevice;
			Box = MainObject as OpsBox;

			// In separate-return mode, arriving from the group's DeviceReturn means this segment
			// needs its own wiring.
			if ( ContactGroup.BoxCableRouting == OpsBoxCableRoutingEnum.DIFFERENT_CABLE_RETURN
				 && prevObject == ContactGroup.DeviceReturn )
				NeedWire = true;
			
			// Wiring is also needed when coming from another box into a group chained to a further
			// box contact group.
			if ( !NeedWire && prevObject is OpsBox
				 && ContactGroup.Device is OpsBoxContactGroup)
				NeedWire = true;
			
			Text = string.Format( "{0} : {1}", MainObject.TitleName, contactGroup.TitleName );
		}

		/// <summary>
		/// Контактная группа
		/// </summary>
		public OpsBoxContactGroup ContactGroup { get; private set; }

		/// <summary>
		/// Бокс
		/// </summary>
		public OpsBox Box { get; private set; }

		/// <summary>
		/// Контактная группа соответствующая элементу NextObject
		/// </summary>
		public OpsBoxContactGroup NextContactGroup { get; private set; }

		/// <summary>
		/// Returns the next route point, or null when no opposite group, no candidate device or no
		/// fitting link exists. A qualifying link is marked IsRouted before the final checks, even
		/// when it then yields nothing.
		/// </summary>
		public override object GetNextObjcet()
		{
			OpsBoxContactGroup nextContactGroup = null;
			if ( ContactGroup.BoxCableRouting == OpsBoxCableRoutingEnum.DIFFERENT_CABLE_RETURN )
			{
				var opposites = Box.GetOpositeGroups( ContactGroup );
				if ( opposites.Count > 0 )
					nextContactGroup = opposites[0];
			}
			else
			{
				var opposites = Box.GetOpositeGroups( ContactGroup );
				List<TrainObjects> objects = new List<TrainObjects>();
				foreach ( var opCg in opposites )
				{
					var devices = FindConnectedObject( opCg );
					if ( devices.Count != 0 )
					{
						foreach ( OpsDevice device in devices )
						{
							if ( !_routedList.Contains( device ) )
								objects.Add( new TrainObjects( device, opCg ) );
						}
					}
				}
				if ( objects.Count == 0 )
				   return null;
				// Candidates sort by TrainNumber ascending, e.g. devices numbered 3 and 1 give the
				// group of device 1.
				objects.Sort();
				nextContactGroup = objects[ 0 ].ContactGroup;
			}

			if ( nextContactGroup == null )
				return null;

			NextContactGroup = nextContactGroup;
			// Scans the chosen group's slaves for the first unrouted link that fits.
			foreach ( AcadObjectRef objRef in nextContactGroup.SlaveList )
			{
				var link = objRef.RefObject as OpsBoxLink;
				if ( link != null && !link.IsRouted )
				{
					// A device-owned link on the group's wired object leads to a child slot socket
					// of that object. If a control device's link sits directly on a socket, that
					// socket is used.
					if ( link.MainAcadNodeOwner is OpsDevice && link.ParentObject == nextContactGroup.Device )
					{
						link.IsRouted = true;
						OpsSlotSocket device1 = ( link.ParentObject ).GetChild<OpsSlotSocket>( typeof ( OpsSlotSocket ) );
						if ( link.MainAcadNodeOwner is IControlDevice && link.ParentObject is OpsSlotSocket )
							device1 = link.ParentObject as OpsSlotSocket;
						if ( device1 != null )
							return new BusPointItem( device1, nextContactGroup.UsingCord );
					}

					// Continues into another box only when that group is wired back to the chosen
					// group.
					if ( link.ParentObject is OpsBoxContactGroup )
					{
						link.IsRouted = true;
						var cgRef = link.ParentObject as OpsBoxContactGroup;
						if (cgRef.Device == nextContactGroup)
							return new BoxPointItem( cgRef, MainObject );
					}
				}
			}

			return null;
		}

		/// <summary>
		/// Pairs a candidate device with its opposite group and orders by the TrainNumber captured
		/// at construction.
		/// </summary>
		internal class TrainObjects : IComparable<TrainObjects>
		{
			public TrainObjects( OpsDevice device, OpsBoxContactGroup contactGroup )
			{
				Device = device;
				OrderNumber = device.TrainNumber;
				ContactGroup = contactGroup;
			}
			public int OrderNumber { get; private set; }
			public OpsDevice Device { get; private set; }

			public OpsBoxContactGroup ContactGroup { get; private set; }

			#region Implementation of IComparable<in TrainObjects>

			int IComparable<TrainObjects>.CompareTo( TrainObjects other )
			{
				if ( this == other ) return 0;
				return OrderNumber.CompareTo( other.OrderNumber );
			}

			#endregion
		}

		/// <summary>
		/// Resolves the devices behind a group: a direct device, a slot socket's owning device, or,
		/// for chained box groups, recursively the devices behind the linked box's opposite groups.
		/// Returns an empty list when nothing resolves.
		/// </summary>
		internal static List<OpsDevice> FindConnectedObject( OpsBoxContactGroup cg )
		{
		    var result = new List<OpsDevice>();
			if ( cg.Device is OpsDevice )
			{
				if (!result.Contains(cg.Device as OpsDevice))
					result.Add(cg.Device as OpsDevice);
				return result;
			}

			if ( cg.Device is OpsSlotSocket )
			{
				var device = (cg.Device as OpsSlotSocket).MainAcadNodeOwner as OpsDevice;
				if ( device != null )
				{
					if ( !result.Contains( device ) )
						result.Add( device );
					return result;
				}
			}

			if ( cg.Device is OpsBoxContactGroup )
			{
				var opBox = cg.Device as OpsBoxContactGroup;
				if (opBox.Device == null)
					return result;
				
				if ( opBox.Device is OpsDevice)
				{
					if ( !result.Contains( opBox.Device as OpsDevice ) )
						result.Add( opBox.Device as OpsDevice );
					return result;
				}
				// Two groups chained in a row, so the far box is searched on its other side.
				if ( opBox.Device is OpsBoxContactGroup)
				{
					var box = opBox.ParentObject as OpsBox;
					if ( box == null )
						return result;
					
					foreach ( OpsBoxContactGroup o in box.GetOpositeGroups( opBox ) )
					{
						var device = FindConnectedObject( o );
						if ( device.Count != 0)
						{
							foreach( OpsDevice d in device )
								if (!result.Contains(d))
									result.Add(d);
						}
					}
				}
			}
			return result;
		}
		
		/// <summary>
		/// Нуждается ли отрезок кабеля NextObject в дополнительной проводке
		/// </summary>
		public bool NeedWire { get; private set; }

		/// <summary>
		/// Рисунок узла Обнаренный
		/// </summary>
		public override Enum Image
		{
			get { return OpsImages.UnsolderBox; }
		}

		/// <summary>
		/// Picks the opposite group whose devices include mainObject. Returns BusMainPointItem for
		/// a link owned by mainObject, or a BoxPointItem for a mutually wired group. It ignores
		/// RoutedList and IsRouted.
		/// </summary>
		internal PointItem GetReturnWay(OpsDevice mainObject)
		{
			OpsBoxContactGroup nextContactGroup = null;
			if ( ContactGroup.BoxCableRouting == OpsBoxCableRoutingEnum.DIFFERENT_CABLE_RETURN )
			{
				var opposites = Box.GetOpositeGroups( ContactGroup );
				if ( opposites.Count > 0 )
					nextContactGroup = opposites[0];
			}
			else
			{
				var opposites = Box.GetOpositeGroups( ContactGroup );

				foreach ( var opCg in opposites )
				{
					var devices = FindConnectedObject( opCg );
					if ( devices.Count != 0 )
					{
						foreach ( OpsDevice device in devices )
						{
							if ( mainObject == device )
							{
								nextContactGroup = opCg;
								break;
							}
						}
						if ( nextContactGroup != null )
							break;

					}
				}

				if ( nextContactGroup == null )
					return null;
			}

			if ( nextContactGroup == null )
				return null;

			NextContactGroup = nextContactGroup;
			foreach ( AcadObjectRef objRef in nextContactGroup.SlaveList )
			{
				var link = objRef.RefObject as OpsBoxLink;
				if ( link != null )
				{
					if ( link.MainAcadNodeOwner == mainObject  )
					{
						return new BusMainPointItem( mainObject );
					}

					if ( link.ParentObject is OpsBoxContactGroup )
					{
						var cgRef = link.ParentObject as OpsBoxContactGroup;
						if ( cgRef.Device == nextContactGroup )
							return new BoxPointItem( cgRef, MainObject );
					}
				}
			}

			return null;
		}
	}
}
