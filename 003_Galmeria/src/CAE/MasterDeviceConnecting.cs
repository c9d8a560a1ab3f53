/*
 * Drives the equipment connecting wizard. activate registers OnShowConnectingMaster as the
 * callback that opens the wizard for a given object. ShowWizard shows a modal form in a loop. Each
 * time the form closes with Add, Delete or SelectWo, the matching action runs: objects are picked
 * in the drawing, optionally expanded by the resolver, linked to or unlinked from the master, and
 * saved. The form is then shown again, until it closes with Nothing. The root id, the root type
 * and the tree filter stay in fields between sessions, and a flag prevents a second wizard while
 * one is open.
 */
using System;
using System.Collections.Generic;
using Galmeria.Acad;
using Galmeria.Data;
using Galmeria.ModuleBase;
using Galmeria.Platform.ModuleBase;
using Galmeria.Studio.Solution;
using Galmeria.Studio.Tree;
using Galmeria.Studio.Core;
using Galmeria.CAE.AttacherComponent;
using Studio.Kit.FormsToWpf;

namespace Galmeria.CAE
{
    /// <summary>
    /// Класс описывает поведение компонента
    /// </summary>
    public class MasterDeviceConnecting : CwComponent, IMasterDeviceConnecting
    {
        [NotCheckedFieldOrPropCwComponent]
        private Type _selectedType = null;
        [NotCheckedFieldOrPropCwComponent]
        private GlobalId _rootObjectAcID;
        [NotCheckedFieldOrPropCwComponent]
        private bool _wizardOpened = false;

        [NotCheckedFieldOrPropCwComponent]
        private IMasterDeviceConnectingResolver _connectingResolver = null;
        
        [NotCheckedFieldOrPropCwComponent]
        private Predicate<IItem> _filter = null;

        /// <summary>
        /// Активизация
        /// </summary>
        /// <returns>кодВозврата</returns>
        public override int activate()
        {
            // Plain assignment, so this replaces any callback set before rather than adding to it.
            ConnectingsAppender.ConnectingMaster = OnShowConnectingMaster;
            return base.activate();
        }

        /// <summary>
        /// Clears the form and forgets the root, so the next ShowWizard opens without a preselected
        /// object.
        /// </summary>
        public void ResetWizard(ObjectConnectingForm wizard)
        {
            if (wizard != null)
            {
                wizard.ClearData();
                wizard.SetRoot(null);
            }
            _rootObjectAcID = new GlobalId();
        }

        public void ResetWizard()
        {
            _rootObjectAcID = new GlobalId();
        }

        public void OnShowConnectingMaster(WiseObjectType objType, string cmdName, GlobalId[] objIds)
        {
            // objIds must hold at least one id; only the first becomes the root, and the other ids
            // are ignored.
            _rootObjectAcID = objIds[0];
            ShowWizard();
        }

        public IMasterDeviceConnectingResolver ConnectingResolver
        {
            get { return _connectingResolver; }
            set { _connectingResolver = value; }
        }

        /// <summary>
        /// Показывает мастер подключения оборудования
        /// </summary>
        public void ShowWizard()
        {
            if (_wizardOpened)
            {
                GalvaRio.Utils.MessageBox.Show("Мастер подключения оборудования уже открыт на другом плане.", "Ошибка");
                return;
            }

            try
            {
                // Set inside the try block so the finally clause clears it even if creating or
                // showing the form throws.
                _wizardOpened = true;
                AcadNet net = AcadNet.NewNet();
                using (ObjectConnectingForm wizard = new ObjectConnectingForm(this, net))
                {
                    // The filter is set before the root, so the first view is already filtered.
                    if (_filter != null)
                        wizard.TreeAndComboBoxControl.Tree.VisibilityFilter = _filter;

                    // A remembered root that no longer opens, or is no longer alive, clears the
                    // form's root. A live root that is not a port architecture leaves the form's
                    // root as it was.
                    if (!_rootObjectAcID.IsNull)
                    {
                        AcadObject root = net.OpenObject(_rootObjectAcID);
                        if (root != null && !root.IsObjectAlive)
                            root = null;
                        if (root != null)
                        {
                            if (root is IPortArchitecture)
                            {
                                PortMasterNode node = new PortMasterNode(root as IPortArchitecture);
                                _selectedType = root.GetType();
                                wizard.SetRoot(node);
                            }
                        }
                        else 
                        {
                            wizard.SetRoot(null);
                        }
                    }

                    wizard.DlgResult = ObjectConnectingForm.Results.Nothing;
                    wizard.UpdateView();
                    wizard.ShowDialog();
                    // Each action runs between two showings of the form; the result is reset to
                    // Nothing first, so closing the form without a new action ends the loop.
                    while (wizard.DlgResult != ObjectConnectingForm.Results.Nothing)
                    {
                        switch (wizard.DlgResult)
                        {
                            case ObjectConnectingForm.Results.Add: AddRefernce(wizard); break;
                            case ObjectConnectingForm.Results.Delete: RemReference(wizard, net); break;
                            case ObjectConnectingForm.Results.SelectWo: SelectDistrDevice(wizard, net); break;
                        }
                        wizard.DlgResult = ObjectConnectingForm.Results.Nothing;
                        wizard.UpdateView();
                        wizard.ShowDialog();
                    }

                    // The main owner of the selected item becomes the root for the next session;
                    // with nothing selected, the root is forgotten.
                    if (wizard.SelectedItem != null)
                    {
                        _rootObjectAcID = wizard.SelectedItem.MainOwner.AcId;
                    }
                    else
                    {
                        _rootObjectAcID = new GlobalId();
                    }
                }
            }
            finally
            {
                _wizardOpened = false;
            }
        }

        /// <summary>
        /// Ids that do not open as master-slave objects are skipped. With a resolver, each object
        /// may expand to several, and objects already in the list are not added twice. If the
        /// master is not a port, nothing is linked or saved.
        /// </summary>
        public void AddRefernce(AcadMasterSlaveObject master, GlobalId[] slavesId)
        {
            AcadNet net = master.Net;
            if (net == null) return;

            List<AcadMasterSlaveObject> list = new List<AcadMasterSlaveObject>();
            foreach (GlobalId id in slavesId)
            {
                AcadMasterSlaveObject o = net.OpenObject(id) as AcadMasterSlaveObject;
                if (o != null)
                {
                    if (ConnectingResolver != null)
                    {
                        List<AcadMasterSlaveObject> resolved = ConnectingResolver.ResolveMasterSlaveObjectOnAdd(o);
                        foreach (AcadMasterSlaveObject r in resolved)
                        {
                            if (!list.Contains(r))
                                list.Add(r);
                        }
                    }
                    else
                    {
                        list.Add(o);
                    }
                }
            }

            IPort m = master as IPort;
            if (m == null) return;

            // Only after linking are modified objects saved, and the new structure is then
            // highlighted until the user presses Enter.
            m.AddSlave(list);
            net.SaveMeModifiedObjects();
            HightlightObjectStructureAfter(master);
        }

        private void AddRefernce(ObjectConnectingForm wizard)
        {
            AcadMasterSlaveObject master = wizard.SelectedItem;
            if (master == null) return;

            // The current connections are highlighted before the prompt, so the user sees them
            // while picking new objects.
            HightlightObjectStructureBefor(master);
            GlobalId[] ids = ToolwareModule.AcadServices.Selection.selectWoSet("\nУкажите набор объектов для подключения");
            
            AddRefernce(master, ids);
        }

        /// <summary>
        /// Mirrors the add path but uses the removal resolver, whose null result is skipped. The
        /// highlight runs before the master is checked, and a master that is not a port ends the
        /// method without removing anything.
        /// </summary>
        private void RemReference(ObjectConnectingForm wizard, AcadNet acadNet)
        {
            HightlightObjectStructureBefor(wizard.SelectedItem);
            GlobalId[] ids = ToolwareModule.AcadServices.Selection.selectWoSet("\nУкажите набор объектов для подключения");
            AcadMasterSlaveObject master = wizard.SelectedItem;
            List<AcadMasterSlaveObject> list = new List<AcadMasterSlaveObject>();
            foreach (GlobalId id in ids)
            {
                AcadObject o = acadNet.OpenObject(id);
                if (o != null && o is AcadMasterSlaveObject)
                {
                    if (ConnectingResolver != null)
                    {
                        List<AcadMasterSlaveObject> resolved = ConnectingResolver.ResolveMasterSlaveObjectOnRem((o as AcadMasterSlaveObject));
                        if (resolved != null)
                        {
                            foreach (AcadMasterSlaveObject r in resolved)
                            {
                                if (!list.Contains(r))
                                    list.Add(r);
                            }
                        }
                    }
                    else
                    {
                        list.Add(o as AcadMasterSlaveObject);
                    }
                }
            }

            IPort m = master as IPort;
            if (m == null) return;

            m.Remove(list);
            acadNet.SaveMeModifiedObjects();
            HightlightObjectStructureAfter(master);
        }

        /// <summary>
        /// Выбирает подключаемое устройство
        /// </summary>
        /// <returns>Выбранное устройство</returns>
        GlobalId IMasterDeviceConnecting.Select()
        {
            // Always returns an empty id, so callers receive no selection from here.
            return new GlobalId();
        }

        /// <summary>
        /// Функция получения подключаемого устройства
        /// </summary>
        /// <param name="objectList">Получаемые подключаемые устройства</param>
        /// <param name="acadNet">Рабочий набор</param>
        void IMasterDeviceConnecting.GetDD(out List<AcadObject> objectList, AcadNet acadNet)
        {
            // The list is empty unless a root type was chosen. For example, if the collection for
            // that type holds three ids and one of them belongs to a complex owner, two nodes are
            // returned.
            objectList = new List<AcadObject>();
            if (_selectedType == null) return;
            GlobalId[] ids = CaeModule.ObjectCollProvider.GetColl(_selectedType);
            if (ids == null) return;
            for (int i = 0; i < ids.Length; i++)
            {
                AcadNode node = acadNet.OpenObject(ids[i]) as AcadNode;
                if (node != null && node.ComplexOwner == null)
                    objectList.Add(node);
            }
        }

        void IMasterDeviceConnecting.AddDevice(AcadObject obj)
        {
        }

        void IMasterDeviceConnecting.RemoveDevice(AcadObject obj)
        {
        }

        /// <summary>
        /// Выбирает распределительное устройсво для компоновки
        /// </summary>
        /// <param name="wizard">Мастер подключения</param>
        private void SelectDistrDevice(ObjectConnectingForm wizard, AcadNet acadNet)
        {
            // An empty pick or a missing net leaves obj null, which falls through to clearing the
            // form's root.
            GlobalId id = ToolwareModule.AcadServices.Selection.selectWo("\nУкажите объект для выполнения подключений к нему");

            AcadObject obj = null;
            if (!id.IsNull && acadNet != null)
                obj = acadNet.OpenObject(id);
            if (obj is IPortArchitecture)
            {
                IPortArchitecture p = obj as IPortArchitecture;
                PortMasterNode node = new PortMasterNode(obj as IPortArchitecture);
                // The type and id of the new root are remembered, so GetDD and the next wizard
                // session use this object.
                _selectedType = obj.GetType();
                wizard.SetRoot(node);
                _rootObjectAcID = (p as AcadObject).AcId;
            }
            else
            {
                if (wizard != null)
                {
                    wizard.SetRoot(null);
                }
            }
        }

        /// <summary>
        /// Подсвечивает структуру подключений выбранного объекта
        /// </summary>
        public void HightlightObjectStructureBefor(AcadObject master)
        {
            // Does nothing for objects that are not ports or that report no highlight info.
            IPort p = master as IPort;
            if (p == null) return;

            ConnectHighlightInfo cInfo = p.GetHighlightInfo();
            if (cInfo == null) return;

            CaeModule.HighlightService.HightlightStructure(cInfo);
        }

        public void HightlightObjectStructureAfter(AcadObject master)
        {
            IPort p = master as IPort;
            if (p == null) return;

            ConnectHighlightInfo cInfo = p.GetHighlightInfo();
            if (cInfo == null) return;

            CaeModule.HighlightService.HightlightStructure(cInfo);
            // Unlike the variant used before selection, this one also waits for Enter before the
            // highlight is reset.
            CaeModule.HighlightService.ResetWithResponse("\nДля продолжения нажмите [Enter]:");
        }

        /// <summary>
        /// Only master-slave objects are cleared, and changes are saved only when the object has a
        /// net.
        /// </summary>
        public void RemoveAll(IPort port)
        {
            AcadMasterSlaveObject s = port as AcadMasterSlaveObject;
            if (s == null) return;

            s.RemoveAll();
            if (s.Net != null)
                s.Net.SaveMeModifiedObjects();
        }

        /// <summary>
        /// Names are returned in the order of the port's Slaves; an object that is not a port gives
        /// an empty array.
        /// </summary>
        string[] IMasterDeviceConnecting.GetSlavesString(AcadMasterSlaveObject portObj)
        {
            IPort pObj = portObj as IPort;
            if (pObj == null) return new string[0];
            
            List<string> slaveNames = new List<string>();
            foreach (IPortSlave slave in pObj.Slaves)
            {
                slaveNames.Add(slave.SlaveName);
            }
            return slaveNames.ToArray();
        }

        public void SetTreeFilter(Predicate<IItem> filter)
        {
            // The filter is only stored; it takes effect the next time ShowWizard opens a form,
            // not on a form already open.
            _filter = filter;
        }
    }
}
