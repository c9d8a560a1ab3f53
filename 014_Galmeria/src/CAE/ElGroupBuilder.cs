/*
 * Rebuilds the feeder group nets of an AcadNet each time a net is loaded: initialize subscribes to
 * NetLoaded, and the handler passes the net to BuildNetGroups. BuildNetGroups collects the
 * CaeFider nodes and clears phase-thread and trace-segment state. It sets up Dijkstra routing,
 * gives each feeder its bridges and builds one ElGroupNet per feeder. It then retraces wires,
 * fills canals, refreshes segment titles, clears phase threads again, notifies each feeder and
 * saves modified objects. GetNetGroups returns the group nets stored on the feeders by the last
 * build without rebuilding anything.
 */
namespace Galmeria.CAE
{
	using System;
	using System.Collections.Generic;

	using Galmeria.Acad;
	using Galmeria.Common.Nets;
	using Galmeria.Electrica;
	using Galmeria.ModuleBase;
	using Galmeria.SCS;


	public class ElGroupBuilder:CwComponent
	{
		public override int initialize()
		{
			// From here on, every NetLoaded event runs a full rebuild of the sending net's group
			// nets.
			ScsWireCommonModule.EtModelService.NetLoaded += new EventHandler(EtModelService_NetLoaded);
			return base.initialize();
		}

		private void EtModelService_NetLoaded(object sender, EventArgs e)
		{
			// Events whose sender is not an AcadNet are ignored.
			var net = sender as AcadNet;
			if (net == null)
				return;
			BuildNetGroups(net);
		}

		public List<ElGroupNet> BuildNetGroups(AcadNet net)
		{
			net.StartPerfomanceMeasure();
			List<CaeFider> fiders = GetGroups(net);

			// Phase threads are cleared before tracing so the new build starts with no
			// phase-thread assignments on any wire-thread object.
			ClearPhaseThreadsInfo(net);
			// Dijkstra must be initialized here, because FillFiderBridges reads
			// net.DijkstraAlgorithm.Bridges.
			net.InitDijkstraAlgorithm();
			FillFiderBridges(fiders, net);
			ClearTraceSegments(net); // добавлено, так как иначе возможно появление висячих погонных участков канала, то есть каналов без объекта в конце
			List<ElGroupNet> groupNets = new List<ElGroupNet>();
			net.DoPerfomanceRecord("BuildNetGroups Init");
			// Each feeder gets its own ElGroupNet, and the net is also stored on the feeder so
			// GetNetGroups can find it later. The list order follows net.Nodes.
			foreach (CaeFider fider in fiders)
			{
				var groupNet = new ElGroupNet();
				groupNet.Build(net, fider);
				groupNets.Add(groupNet);
				fider.FiderGroupNet = groupNet;
			}
			net.DoPerfomanceRecord("BuildNetGroups Build");

			ScsWireCommonModule.CanalWireTracer.RetraceWires(net,fiders,false);
			ScsWireCommonModule.ControlCableMaster.TraceWires(net);

			net.DoPerfomanceRecord("BuildNetGroups TraceW");
			ScsWireCommonModule.CanalFilerService.FillCanals(net);
			net.DoPerfomanceRecord("BuildNetGroups FillCanals");
			RefreshGroupSegmentTitleNames(net);
			// Если в нескольких трассах используются одни и те же абстрактные объекты(распределительные шкафы), 
			//то они прилипают к обеим трассам - нежелательный эффект. Устраняем его
			ClearPhaseThreadsInfo(net);
			
			// Feeders are notified only after wire tracing, canal filling and the second
			// phase-thread clear have run.
			foreach (CaeFider fider in fiders)
			{
				fider.OnGroupBuild();
			}
			net.DoPerfomanceRecord("BuildNetGroups Total");
			net.SaveMeModifiedObjects();
			net.EndPerfomanceMeasure("BuildNetGroups Save");
			return groupNets;
		}

		private void RefreshGroupSegmentTitleNames(AcadNet net)
		{
			foreach (Node node in net.Nodes)
			{
				if (node is ElGroupSegment)
				{
					((node as ElGroupSegment)).UpdateTitleName();
				}
			} 
		}

		/// <summary>
		/// Each feeder's bridge list is emptied first, so bridges from an earlier build do not pile
		/// up. A bridge counts only if its segment is a far link or not an object segment. It is
		/// then added to every feeder that IsWayByGroup accepts, so one bridge can belong to
		/// several feeders.
		/// </summary>
		private void FillFiderBridges(List<CaeFider> fiders, AcadNet net)
		{
			foreach (var fider in fiders)
			{
				fider.DijBridges.Clear();
			}
			foreach (DijkstraTraceBridge dijBridge in net.DijkstraAlgorithm.Bridges)
			{
				var seg = dijBridge.segment as ScsTraceSegment;
				if (seg.IsFarLink || !seg.IsObjectSegment)
				{
					foreach (var fider in fiders)
					{
						if (dijBridge.segment.IsWayByGroup(fider))
						{
							fider.DijBridges.Add(dijBridge);
						}
					}
				}
			}
		}
		
		/// <summary>
		/// No rebuild happens here. Feeders whose FiderGroupNet is null are skipped, so before the
		/// first build the list is empty.
		/// </summary>
		public List<ElGroupNet> GetNetGroups(AcadNet net)
		{
			List<ElGroupNet> groupNets = new List<ElGroupNet>();
			var fiders = GetGroups(net);
			foreach (CaeFider fider in fiders)
			{
				if(fider.FiderGroupNet!=null)
					groupNets.Add(fider.FiderGroupNet);
			}
			return groupNets;
		}

		/// <summary>
		/// Only ScsTraceSegment instances are cleared; other ITraceSegment types are left as they
		/// are.
		/// </summary>
		private void ClearTraceSegments(AcadNet net)
		{
			foreach (ITraceSegment seg in net.DijTraceSegments)
			{
				var e = seg as ScsTraceSegment;
				if (e != null) e.ClearThreads(GlobalId.Null);
			}
		}

		List<CaeFider> GetGroups(AcadNet net)
		{
			List<CaeFider> fiders=new List<CaeFider>();
			foreach (Node node in net.Nodes)
			{
				if (node is CaeFider)
					fiders.Add(node as CaeFider);
				
			}
			return fiders;
		}

		/// <summary>
		/// Every node that implements IWireThreadObject loses its phase threads; other nodes are
		/// untouched.
		/// </summary>
		private void ClearPhaseThreadsInfo(AcadNet net)
		{
			foreach (Node node in net.Nodes)
			{
				if (node is IWireThreadObject)
					(node as IWireThreadObject).ClearPhaseThreads();
			}
		}

	}
}
