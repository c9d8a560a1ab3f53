/*
 * Runs a modal wizard that links a master object to other objects with control connections, and
 * traces the cables of those connections. The wizard keeps the master's id in _masterId across
 * calls, and a context-menu command can set that id before the wizard opens. Each connection is an
 * ElControlPort placed under the master's port object and an ElControlPanel placed under a picked
 * object, with the panel added as the port's slave. TraceWires first clears old control cables and
 * groups ports by their owning device node. It then runs Dijkstra from each device joint and
 * appends control cables along the shortest way to each panel's node. GetConnections lists the
 * ports under an object and flags each one as master or slave, and BuildConnNet wraps an object in
 * a connection net.
 */
using System;
using System.IO;
using System.Xml.Serialization;
using System.Windows;
using System.Collections.Generic;
using System.Drawing;
using Galmeria.CAE;
using Galmeria.Et;
using Galmeria.ModuleBase;
using Galmeria.Acad;
using Galmeria.Platform;
using Galmeria.Platform.ModuleBase;
using Galmeria.Studio.DataBase;
using Galmeria.Studio.Tree;
using Galmeria.Studio;
using Galmeria.Utils;
using Galmeria.Common.Nets;

namespace Galmeria.SCS
{
	public class ScsControlCableMaster : CwComponent
	{
		/// <summary>
		/// The wizard form returns one of these values, and the ShowWizard loop uses it to stop,
		/// pick a new master, or add a connection.
		/// </summary>
		public enum WizardAction
		{
			CLOSE = 0,
			SELECT_MASTER = 1,
			ADD_CONN = 2,
		}

		/// <summary>
		/// Keeps a second wizard from opening while one is already running; the finally block in
		/// ShowWizard resets it, even after an exception.
		/// </summary>
		[NotCheckedFieldOrPropCwComponentAttribute]
		bool _wizardOpened;

		/// <summary>
		/// Id of the current master; a null id means none is chosen. ResetWizard clears it, and so
		/// does GetMasterObject when the id no longer opens as a control-port node.
		/// </summary>
		[NotCheckedFieldOrPropCwComponentAttribute]
		GlobalId _masterId;

		#region Properties

		[NotCheckedFieldOrPropCwComponentAttribute]
		public Predicate<IItem> TreeFilter { get; set; }

		#endregion

		#region Methods

		/// <summary>
		/// The form reopens after every action until it returns CLOSE, and all edits go through one
		/// AcadNet. That net saves its modified objects only after a CLOSE, so an exception
		/// (including one for an unknown action) skips the save.
		/// </summary>
		public void ShowWizard()
		{
			if ( _wizardOpened )
			{
				GalvaRio.Utils.MessageBox.Show( "Мастер подключения оборудования уже открыт на другом плане.", "Ошибка" );
				return;
			}

			try
			{
				_wizardOpened = true;

				// подключение к ядру
				AcadNet net = AcadNet.NewNet();

				// The stored master is read before the loop and read again after SELECT_MASTER,
				// so a newly chosen master is used by the form and by ADD_CONN.
				AcadNode masterObject = GetMasterObject( net );

				bool continueWizard;
				do
				{
					WizardAction action;
					IAcadObject portObject;
					// A new form is created on every pass and disposed at the end of it, so the
					// action and port object are read out before disposal.
					using ( ControlCableWizardForm form = new ControlCableWizardForm( this ) )
					{
						form.SetFilter( TreeFilter );
						form.SetData( masterObject );
						form.ShowDialog();
						action = form.WizardAction;
						portObject = form.PortObject;
					}

					switch ( action )
					{
						case WizardAction.CLOSE:
							continueWizard = false;
							break;
						case WizardAction.SELECT_MASTER:
							continueWizard = true;
							SelectMasterObject( net );
							masterObject = GetMasterObject( net );
							break;
						case WizardAction.ADD_CONN:
							continueWizard = true;
							AddConnection( net, masterObject, portObject );
							break;
						default:
							throw new ArgumentOutOfRangeException();
					}
				}
				while ( continueWizard );

				net.SaveMeModifiedObjects();
			}
			finally
			{
				_wizardOpened = false;
			}
		}

		public void ResetWizard()
		{
			_masterId = default( GlobalId );
		}

		/// <summary>
		/// The node must open as an AcadNode and also implement IControlPortObject. If it does not,
		/// the stored id is cleared so the stale master is not tried again.
		/// </summary>
		AcadNode GetMasterObject( AcadNet net )
		{
			if ( _masterId.IsNull )
				return null;

			AcadNode node = net.OpenObject( _masterId ) as AcadNode;
			if ( node as IControlPortObject == null )
				node = null;

			if ( node == null )
			{
				_masterId = default( GlobalId );
				return null;
			}

			return node;
		}

		/// <summary>
		/// Menu command handler: the first selected id becomes the master before the wizard opens.
		/// </summary>
		void OnShowControlCableMaster( WiseObjectType objType, string cmdName, GlobalId[] objIds )
		{
			_masterId = objIds[ 0 ];
			ShowWizard();
		}

		/// <summary>
		/// Acts only on an AcadObject that implements IControlPortObject, and only in the SCS
		/// application. The menu item is added on every call, but the isCommandHanlder check lets
		/// the handler be registered once.
		/// </summary>
		public void AppendConnectingMasterMenu( object obj )
		{
			if ( !( obj is AcadObject ) || !( obj is IControlPortObject ) || CaeApplication.ApplicationType != ApplicationTypeEnum.SCS )
				return;

			IAcadCommandRegisterService commands = ToolwareModule.AcadServices.Commands;

			commands.objCMenu_AddMenuItem( "ShowControlCableMaster", "Мастер контрольных соединений", ToolwareModule.ObjContextMenuProvider.GetNewCmdIndex(), false );

			if ( ( (IAcadMnuHandler)ToolwareModule.MnuCommandHandler ).isCommandHanlder( WiseObjectType.WO_UNKNOWN, "ShowControlCableMaster", null ) )
				return;

			ToolwareModule.MnuCommandHandler.registerMnuCommand( new AcadMnuCommand( "ShowControlCableMaster", new AcadMnuCommandDelegate( OnShowControlCableMaster ) ) );
		}

		/// <summary>
		/// If the user cancels the pick, the id is null and the previous master is kept.
		/// </summary>
		void SelectMasterObject( AcadNet net )
		{
			var id = ToolwareModule.AcadServices.Selection.selectWo( "\nУкажите объект" );
			if ( id.IsNull )
				return;

			_masterId = id;
		}

		/// <summary>
		/// If the master or port object is missing, if the user cancels the pick, or if the picked
		/// object is not a control-port object, the method returns before anything is created.
		/// </summary>
		void AddConnection( AcadNet net, IAcadObject masterObject, IAcadObject portObject )
		{
			if ( masterObject == null )
				return;

			if ( portObject == null )
				return;

			var id = ToolwareModule.AcadServices.Selection.selectWo( "\nУкажите объект" );
			if ( id.IsNull )
				return;

			AcadObject selObj = net.OpenObject( id );
			if ( selObj as IControlPortObject == null )
				return;

			ElControlPort port = null;

			try
			{
				// An object on a paper database (paperId > 0) has that database made current while
				// its child is created. The finally block removes it again, so the set and remove
				// calls stay paired even on the early return.
				if ( portObject.AcId.paperId > 0 )
				{
					ToolwareModule.AcadServices.Database.setDataBase( portObject.AcId.paperId );
				}

				port = ToolwareModule.DoCreator.Create( typeof( ElControlPort ) ) as ElControlPort;
				if ( port == null )
				{
					return;
				}

				port.TitleName = "Контрольное соединение";
				portObject.AddChild( port );
			}
			finally
			{
				if ( portObject.AcId.paperId > 0 )
				{
					ToolwareModule.AcadServices.Database.remDataBase();
				}
			}


			ElControlPanel panel = null;

			try
			{
				if ( selObj.AcId.paperId > 0 )
				{
					ToolwareModule.AcadServices.Database.setDataBase( selObj.AcId.paperId );
				}

				panel = ToolwareModule.DoCreator.Create( typeof( ElControlPanel ) ) as ElControlPanel;
				if ( panel == null )
				{
					return;
				}
				selObj.AddChild( panel );
			}
			finally
			{
				if ( selObj.AcId.paperId > 0 )
				{
					ToolwareModule.AcadServices.Database.remDataBase();
				}
			}


			// The panel is added as the port's slave only after both creations have succeeded.
			port.AddSlave( panel );


			port.Modify();
			panel.Modify();
		}

		/// <summary>
		/// Deletes the port's slave panel, then any ElControlPanel children of the port, then the
		/// port itself; a null port is ignored.
		/// </summary>
		public void RemConnection( ElControlPort selectedPort )
		{
			if ( selectedPort == null )
				return;

			ElControlPanel slavePanel = selectedPort.SlavePanel;
			selectedPort.RemoveAll();
			if ( slavePanel != null )
				slavePanel.Delete();

			var children = selectedPort.GetChildren< ElControlPanel >( typeof( ElControlPanel ) );
			foreach ( var chld in children )
			{
				chld.Delete();
			}

			selectedPort.Delete();
		}

		/// <summary>
		/// Ports that are direct children get IsMasterPort true, and ports reached through a child
		/// panel's Master get false. The flag is written on the shared port object, so a port
		/// reached both ways keeps the value written last. Example: one child port plus one child
		/// panel gives a list of two entries, flagged true and then false.
		/// </summary>
		public List< ElControlPort > GetConnections( AcadObject obj, bool isRecursive )
		{
			// получение объектов
			List< ElControlPort > controlPortList = new List< ElControlPort >();

			if ( obj == null )
				return controlPortList;

			var dbPorts = obj.GetChildren< ElControlPort >( typeof( ElControlPort ) );
			foreach ( var port in dbPorts )
			{
				port.IsMasterPort = true;
				controlPortList.Add( port );
			}

			var panels = obj.GetChildren< ElControlPanel >( typeof( ElControlPanel ) );
			foreach ( var panel in panels )
			{
				var port = panel.Master as ElControlPort;
				if ( port != null )
				{
					port.IsMasterPort = false;
					controlPortList.Add( port );
				}
			}

			if ( isRecursive )
			{
				var children = obj.GetChildren< AcadObject >( typeof( AcadObject ) );
				foreach ( var child in children )
				{
					controlPortList.AddRange( GetConnections( child, true ) );
				}
			}

			return controlPortList;
		}

		/// <summary>
		/// Every joint of a device runs the full pass again for all of that device's ports. As a
		/// result, the trace list and the added length left on a port come from the device's last
		/// joint.
		/// </summary>
		public void TraceWires( AcadNet net )
		{
			// получение данных
			Dictionary< AcadNode, List< ElControlPort > > initData = InitTraceData( net );

			// инициализация дейкстро
			net.InitDijkstraAlgorithm();

			// автотрассировка
			foreach ( var kvp in initData )
			{
				foreach ( var obj in kvp.Key.GetSubNodes() )
				{
					IJointObject joint = obj as IJointObject;
					if ( joint == null )
						continue;

					// Shortest ways from this joint are computed once and reused for every port of
					// the device.
					DijkstraResult result = net.DijkstraAlgorithm.DoDijkstra( joint );
					foreach ( var port in kvp.Value )
					{
						// The cables of the route found from the previous joint come off its traces.
						foreach ( var seg in port.TraceList )
							( seg.RealTrace as IScsWireTraceSegment )?.RouteCables.RemoveAll( port.CableSegList.Contains );
						port.TraceList.Clear();

						// длина
						port.AddCableLength = ElGroupCable._cableInfoService.GetAddLength( kvp.Key );

						// трассировка
						AutoTracePort( port, joint, result );
					}
				}
			}
		}

		/// <summary>
		/// AutoRouteWay clears the port's route on every call, so the last panel joint that has a
		/// way decides the route. The panel node's extra length is added once, even when no way is
		/// found.
		/// </summary>
		void AutoTracePort( ElControlPort port, IJointObject joint, DijkstraResult result )
		{
			// пульт
			ElControlPanel panel = port.SlavePanel;
			if ( panel == null )
				return;

			// схемный объект
			AcadNode node = panel.MainAcadNodeOwner as AcadNode;
			if ( node == null )
				return;

			foreach ( var obj in node.GetSubNodes() )
			{
				IJointObject panelJoint = obj as IJointObject;
				if ( panelJoint == null )
					continue;

				// кратчайший путь
				DijkstraShotestWay way = result.GetWay( panelJoint );
				if ( way == null )
					continue;

				// трассировка пути
				AutoRouteWay( port, way );
			}

			// длина
			port.AddCableLength += ElGroupCable._cableInfoService.GetAddLength( node );
		}

		/// <summary>
		/// Every ScsTraceSegment on the way counts toward the length, but only those backed by a
		/// wire trace get a cable. Example: segments summing 12345.6 give a CableLength of 12.35.
		/// </summary>
		void AutoRouteWay( ElControlPort port, DijkstraShotestWay way )
		{
			// The cables of the route this one replaces come off its traces.
			foreach ( var seg in port.TraceList )
				( seg.RealTrace as IScsWireTraceSegment )?.RouteCables.RemoveAll( port.CableSegList.Contains );
			port.TraceList.Clear();
			port.CableSegList.Clear();
			double dist = 0;

			foreach ( var item in way.bridges )
			{
				ScsTraceSegment seg = item.segment as ScsTraceSegment;
				if ( seg == null )
					continue;

				dist += seg.Length;

				IScsWireTraceSegment trace = seg.RealTrace as IScsWireTraceSegment;
				if ( trace == null )
					continue;

				// трассировка
				var db = port.Db;

				port.TraceList.Add( seg );
				// The returned cable segment is kept in CableSegList so a later reroute can remove
				// exactly these cables from the trace's RouteCables.
				var s = trace.AppendCable( ApplicationTypeEnum.SCS, CableTypeEnum.CONTROL, seg.SegmentId, port.AcId, default( GlobalId ), db, 1 );
				port.CableSegList.Add( s );

				( trace as AcadObject ).Modify();
			}

			port.CableLength = Math.Round( dist / 1000, 2 );
			port.Modify();
		}

		/// <summary>
		/// A single pass over the nodes clears the SCS control cables on every wire trace and
		/// groups ports by their owning AcadNode. A port without an AcadNode owner is never traced.
		/// </summary>
		Dictionary< AcadNode, List< ElControlPort > > InitTraceData( AcadNet net )
		{
			Dictionary< AcadNode, List< ElControlPort > > initData = new Dictionary<AcadNode, List<ElControlPort>>();

			foreach ( var node in net.Nodes )
			{
				// очистка трассировки
				IScsWireTraceSegment trace = node as IScsWireTraceSegment;
				if ( trace != null )
				{
					trace.Clear( ApplicationTypeEnum.SCS, CableTypeEnum.CONTROL );
				}

				ElControlPort port = node as ElControlPort;
				if ( port != null )
				{
					AcadNode mainDeviceNode = port.MainAcadNodeOwner as AcadNode;

					if ( mainDeviceNode != null )
					{
						List< ElControlPort > plist = null;
						if ( !initData.TryGetValue( mainDeviceNode, out plist ) )
						{
							plist = new List<ElControlPort>();
							initData.Add( mainDeviceNode, plist );
						}

						plist.Add( port );
					}
				}
			}

			return initData;
		}

		/// <summary>
		/// The net has one root: an ElGroupDevice for obj, whose cables use the ElThreadedCable
		/// record type. BuildControlNet fills the rest of the net from that root.
		/// </summary>
		public EtConnGroupNet BuildConnNet(AcadNode obj)
		{
			var cnNet = new EtConnGroupNet
			{
				CabelRecordType = typeof(ElThreadedCable)
			};

			var item = new ElGroupDevice( null )
			{
				Text = obj.GetFullTitleName( "." ),
				ItemColor = CwColors.DimGray,
				ItemImage = obj.Image,
				ItemObject = obj,
				PropertyObject = obj,
			};

			item.BuildControlNet( obj );
			cnNet.RootItem = item;

			return cnNet;
		}
		#endregion
	}
}
