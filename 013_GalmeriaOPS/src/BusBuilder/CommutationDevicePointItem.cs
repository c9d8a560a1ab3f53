/*
 * A bus point for a commutation device's slot socket that also maps each branch socket to its bus
 * segment. It carries a return-item flag and a back-cable routing flag that defaults to true.
 */
using System.Collections.Generic;
using Galmeria.Studio.Tree;

namespace Galmeria.OPS.BusBuilder
{
	public class CommutationDevicePointItem : BusPointItem
	{
		private Dictionary<OpsSlotSocket, BusSegmentItem> _branches = new Dictionary<OpsSlotSocket, BusSegmentItem>();
		private bool _routeBackCable = true;

		/// <summary>
		/// конструктор
		/// </summary>
		/// <param name="slotSocket"></param>
		public CommutationDevicePointItem( OpsSlotSocket slotSocket )
			: base( slotSocket, null )
		{
		}

		/// <summary>
		/// Throws for a socket already added, as Dictionary.Add does.
		/// </summary>
		public void AddMasterSlotData( OpsSlotSocket slotSocket, BusSegmentItem segItem )
		{ Branches.Add( slotSocket, segItem ); }

		public IDictionary<OpsSlotSocket, BusSegmentItem> Branches
		{
			get { return _branches; }
		}
		
		public bool IsReturnItem { get; set; }

		/// <summary>
		/// трасировать кабель
		/// </summary>
		public bool RouteBackCable
		{
    		get { return _routeBackCable; }
    		set { _routeBackCable = value; }
		}
	}
}
