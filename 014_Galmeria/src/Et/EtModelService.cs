/*
 * Runs the model-connection dialog. ShowShellForm creates the form and loads a fresh net into it
 * through RebuildNet. It then registers every add-in in its list with the form and restores the
 * saved tab, selection path and size. The form is shown modally and reopened after each request
 * until DlgRes is NONE. The tab, selection and size are then saved back to fields for the next
 * opening, and the form is always disposed. As an add-in itself, the service supplies a "Модель"
 * toolbar and menu with refresh and check commands, plus a device panel tab that keeps its room
 * filter between showings.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using Galmeria.Acad;
using Galmeria.CAE;
using static Galmeria.CAE.CaeModule;
using Galmeria.ModuleBase;
using Galmeria.Platform;
using Galmeria.Platform.ModuleBase;
using Galmeria.Settings;
using Galmeria.Studio.Tree;
using Galmeria.SCS;
using Galmeria.Utils;

namespace Galmeria.Et
{
	public class EtModelService : CwComponent, IEtApplicationAddIn
	{
		#region Вспомогательное API

		#region События
		/// <summary>
		/// Backing delegate for NetLoaded; the explicit accessors combine handlers into it and
		/// remove them from it directly.
		/// </summary>
		EventHandler _netLoaded;
		public event EventHandler NetLoaded
		{
			add
			{
				 _netLoaded = (EventHandler)Delegate.Combine(_netLoaded, value);
			}
			remove
			{
				_netLoaded = (EventHandler)Delegate.Remove(_netLoaded, value);
			}
		}
		/// <summary>
		/// Handlers receive the freshly loaded net as sender, not this service.
		/// </summary>
		private void OnNetLoaded(AcadNet net)
		{
			if (_netLoaded != null)
			{
				_netLoaded(net, EventArgs.Empty);
			}
		}
		#endregion

		public EtModelService()
		{
		    // The service registers itself first, so its own tabs and menus reach the form
		    // alongside any add-ins added later through AddEtAppAddIn.
		    AddEtAppAddIn(this);
		}

		public void ShowShellForm()
		{
			try
			{
				_connectedObjTreeForm = new ConnectedObjTreeForm();
				// The form must exist before this call, because RebuildNet hands the net to the
				// form only when _connectedObjTreeForm is non-null.
				RebuildNet(true);
                foreach(IEtApplicationAddIn etAppAddIn in _etAppaddInList)
                {
                    _connectedObjTreeForm.AddEtAppAddIn(etAppAddIn);
                    etAppAddIn.OnShowEtForm();
                }
				_connectedObjTreeForm.SelectedTab = _selectedTab;
				_connectedObjTreeForm.SetSelectionItemPath(_selectedItemPath);
				// Size.Empty means no size has been saved yet, so the form keeps its default size.
				if (_formSize != Size.Empty)
				{
					_connectedObjTreeForm.Size = _formSize;
				}
				_connectedObjTreeForm.ShowDialog();
				// Each ShowDialog returns when the form closes, and any DlgRes other than NONE
				// reopens it. For example, SHOW_OBJECTS, SHOW_OBJECTS, NONE gives two plan
				// displays and three openings.
				while (_connectedObjTreeForm.DlgRes != EtModelFormDlgRes.NONE)
				{
					if (_connectedObjTreeForm.DlgRes == EtModelFormDlgRes.SHOW_OBJECTS)
						ShowObjects(_connectedObjTreeForm.ObjectsToShow);
					_connectedObjTreeForm.ShowDialog();
				}
				// These values are saved only on a normal exit; an exception skips them, so the
				// previous values remain.
				_selectedTab = _connectedObjTreeForm.SelectedTab;
				_selectedItemPath = _connectedObjTreeForm.GetSelectedItemPath();
				_formSize = _connectedObjTreeForm.Size;
			}
			finally
			{
				if (_connectedObjTreeForm != null) _connectedObjTreeForm.Dispose();
				// Clearing the field makes Net return null, and makes CloseEtModelForm and Check
				// do nothing once the dialog is gone.
				_connectedObjTreeForm = null;
			}
		}

        /// <summary>
        /// Builds a model from a newly loaded net without touching the form, passing a null
        /// predicate to Build.
        /// </summary>
        public EtModel BuildEtModel()
        {
            var etModel = new EtModel();
            etModel.AcadNet = RebuildNet(false);
            etModel.Build(null);
            return etModel;
        }

        /// <summary>
        /// Like BuildEtModel, but uses the caller's net and passes shellPredicate to Build.
        /// </summary>
        internal EtModelNet BuildModelNet(AcadNet acadNet, Predicate<IPortMaster> shellPredicate)
        {
            EtModelNet netModel = new EtModelNet();
            netModel.AcadNet = acadNet;
            netModel.Build(shellPredicate);
            return netModel;
        }

        private void ShowObjects(IEnumerable<AcadNode> objects)
		{
            CaeModule.ShowOnPlanService.ShowObjects(objects);
		}


		public void CloseEtModelForm()
		{
			if (_connectedObjTreeForm != null)
				_connectedObjTreeForm.Close();
		}

		/// <summary>
		/// Loads a new net under a wait cursor and raises NetLoaded. When useForm is set and the
		/// form is open, the net is also given to the form. The net is returned in every case, and
		/// the cursor is restored when the using block ends.
		/// </summary>
		AcadNet RebuildNet(bool useForm)
		{
			using (GalvaRio.Utils.Cursor.SetCursor(Utils.BvCursors.Wait))
            {
                AcadNet net = AcadNet.NewNet();

                ToolwareModule.NetBuilder2D.Load(net, false);
                OnNetLoaded(net);
                if (useForm && _connectedObjTreeForm != null)
                    _connectedObjTreeForm.AcadNet = net;
                return net;
            }
		}

		[NotCheckedFieldOrPropCwComponent]
		private RoomViewEnum _roomViewState;

		[NotCheckedFieldOrPropCwComponent]
		string _selectedTab = "";

		[NotCheckedFieldOrPropCwComponent]
		GlobalId[] _selectedItemPath;

		[NotCheckedFieldOrPropCwComponent]
		Size _formSize = Size.Empty;

		[NotCheckedFieldOrPropCwComponent]
		ConnectedObjTreeForm _connectedObjTreeForm;

		/// <summary>
		/// Returns the open form's net, or null while no dialog is showing.
		/// </summary>
		public AcadNet Net
		{
			get { return _connectedObjTreeForm != null ? _connectedObjTreeForm.AcadNet : null; }
		}

		/// <summary>
		/// Имя вкладки, которая показывается при открытии диалога
		/// </summary>
		public string SelectedTab
		{
			get { return _selectedTab; }
			set { _selectedTab = value; }
		}

		/// <summary>
		/// Состояние фильтра в панели устройств - показывать весь план или по выбранной комнате
		/// </summary>
		public RoomViewEnum RoomViewState
		{
			get { return _roomViewState; }
			set { _roomViewState = value; }
		}
		#endregion

		#region IEtPlugin Members

		List<IEtToolbar> IEtApplicationAddIn.Toolbars
		{
			get
			{
				// Each read builds a new toolbar.
				EtToolbar toolbar = new EtToolbar("Модель");
				BuildMenu(toolbar);
				return new List<IEtToolbar> { toolbar };
			}
		}

		List<IEtMainMenuItem> IEtApplicationAddIn.Menus
		{
			get
			{
				EtMainMenuItem item = new EtMainMenuItem("Модель");
				BuildMenu(item);
				return new List<IEtMainMenuItem> { item };
			}
		}

		/// <summary>
		/// Each read creates a new device panel seeded with the saved room filter. Its Close
		/// handler writes the filter back, so the choice carries over to the next panel.
		/// </summary>
		public List<IEtTab> Tabs
		{
			get
			{
				List<IEtTab> tabs = new List<IEtTab>();
				EtModelDevicePanel devicePanel = new EtModelDevicePanel();
				devicePanel.RoomViewState = _roomViewState;
				devicePanel.Close += new EventHandler(devicePanel_Close);
				tabs.Add(devicePanel);
				return tabs;
			}
		}

		void devicePanel_Close(object sender, EventArgs e)
		{
			 _roomViewState = (sender as EtModelDevicePanel).RoomViewState;
		}

		/// <summary>
		/// Toolbar and main menu share this builder, so both get the same refresh and check
		/// commands. Refresh reloads the net into the open form.
		/// </summary>
		void BuildMenu(EtMenu menu)
		{
			var item = menu.AddMenuItem("Обновить");
			item.ToolTip = "Обновить";
			item.Image = Platform.Images.Refresh;
			item.ClickDelegate = eventArgs =>
									 { RebuildNet(true); };

			var checkitem = menu.AddMenuItem("Проверки");
			checkitem.ClickDelegate = Check;
			checkitem.Image = CAE.Images.Check;
		}

		private void Check(MenuItemClickEventArgs eventArgs)
		{
			// Without an open form there is no net to check.
			if (_connectedObjTreeForm == null)
				return;

			var net = _connectedObjTreeForm.AcadNet;
			CaeApplication.RunChecker(net, false);
		}

		public List<ISettingsControl> SettingsTabs
		{
			get
			{
				List<ISettingsControl> settingsTabs = new List<ISettingsControl>();
				return settingsTabs;
			}
		}


		public void OnShowEtForm()
		{
		}
		#endregion
        /// <summary>
        /// Add-ins handed to each newly shown form, in order of registration; no entry is removed.
        /// </summary>
        [NotCheckedFieldOrPropCwComponent]
        private readonly List<IEtApplicationAddIn> _etAppaddInList = new List<IEtApplicationAddIn>();

        public void AddEtAppAddIn(IEtApplicationAddIn etAppAddIn)
        {
            _etAppaddInList.Add(etAppAddIn);
        }
    }
}
