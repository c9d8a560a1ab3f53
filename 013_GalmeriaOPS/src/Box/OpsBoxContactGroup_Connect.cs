/*
 * Creates, finds and removes the OpsBoxLink objects that tie this contact group to a target (a
 * control device's socket, another box's contact group, or another device). It then derives the
 * title, category and property-grid image from those links and contacts. A link is created as a
 * child of the target and attached to this group with AddSlave; IsReturn separates the forward
 * link from the return link, and lookups go through SlaveList. A pick starts in
 * CreateBoxConnection, which either shows a selection dialog at once or sets _doAction and closes
 * StructureForm. In the second case the host later calls DoAction, which picks an object on the
 * plan. Both routes end in AddConnection, which branches on the target's type.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing.Design;
using System.Text;
using System.Windows.Media;
using System.Xml.Serialization;
using Galmeria.Acad;
using static Galmeria.Acad.ToolwareModule;
using static Galmeria.CAE.CaeModule;
using Galmeria.CAE;
using Galmeria.Controls.UI;
using Galmeria.Data;
using Galmeria.Design;
using Galmeria.OPS.Box;
using Galmeria.Reflection;
using Galmeria.SCS;
using Galmeria.Studio;
using Galmeria.Studio.Forms;
using Galmeria.Studio.Tree;
using Galmeria.Utils.NetLib;

using Forms = System.Windows.Forms;

namespace Galmeria.OPS.Box
{
    public sealed partial class OpsBoxContactGroup
	{
        /// <summary>
        /// Scans this group's slaves for links with the requested direction, and the last match
        /// wins. It returns the link's parent, which is the target it was created under, or null
        /// when there is none.
        /// </summary>
        private IAcadObject GetConnectedObject(bool isReturn)
        {
            OpsBoxLink link = null;
            foreach (AcadObjectRef slave in SlaveList)
            {
                OpsBoxLink boxLink = slave.RefObject as OpsBoxLink;
                if (boxLink != null && boxLink.IsReturn == isReturn)
                {
                    link = boxLink;
                }
            }
            return link == null ? null : link.ParentObject;
        }
        /// <summary>
        /// Same lookup as GetConnectedObject, but formatted for display. A socket gives "device
        /// title : шлейф № train name", a contact group gives "owner title : group title", and
        /// anything else gives its own title. A missing link, owner or parent gives an empty
        /// string.
        /// </summary>
        private string GetConnectedObjectStr(bool isReturn)
        {
            OpsBoxLink link = null;
            foreach (AcadObjectRef slave in SlaveList)
            {
                OpsBoxLink boxLink = slave.RefObject as OpsBoxLink;
                if (boxLink != null && boxLink.IsReturn == isReturn)
                {
                    link = boxLink;
                }
            }
            if (link == null)
                return string.Empty;

            if (link.ParentObject is OpsSlotSocket)
            {
                OpsSlotSocket socket = link.ParentObject as OpsSlotSocket;
                OpsDevice device = socket.ParentObject as OpsDevice;
                if (device == null)
                    return string.Empty;
                return string.Format("{0} : шлейф № {1}", device.TitleName, socket.TrainName);
            }
            if (link.ParentObject is OpsBoxContactGroup)
            {
                OpsBoxContactGroup cg = link.ParentObject as OpsBoxContactGroup;
                IAcadObject device = cg.ParentObject;
                if (device == null)
                    return string.Empty;
                return string.Format("{0} : {1}", device.TitleName, cg.TitleName);
            }
            if (link.ParentObject == null)
                return string.Empty;
            return link.ParentObject.TitleName;

        }
        private void CreateBoxConnection(bool isReturn)
        {
            // In LIST mode the user picks from the sockets served by the parent box plus all boxes
            // in the project. Cancelling the dialog deletes the existing link of this direction.
            if (DeviceSelectionType == OpsDeviceSelectionTypeEnum.LIST)
            {
                OpsBox box = ParentObject as OpsBox;
                if (box == null)
                    return;

                List<OpsSlotSocket> boxSlotSocketList = box.GetServeSocketList();

                using (OpsContactGroupDeviceSelectionForm deviceSelectionForm = new OpsContactGroupDeviceSelectionForm())
                {
                    deviceSelectionForm.SetData(boxSlotSocketList, GetBoxes());
                    if (deviceSelectionForm.ShowDialog() != System.Windows.Forms.DialogResult.OK)
                    {
                        DeleteBoxConnection(isReturn);
                        return;
                    }
                    AddConnection(deviceSelectionForm.SelectedDevice, isReturn);
                }
                return;
            }
            // In plan mode nothing is connected yet: the direction is remembered and the structure
            // form is closed, so that DoAction can run the pick afterwards. Without a registered
            // form nothing happens.
            if (StructureForm != null)
            {
                _doAction = true;
                _isReturnEditingObject = isReturn;
                Forms.Form structureForm = StructureForm;
                structureForm.Close();
            }
        }
        /// <summary>
        /// Loads the bank and opens every id in bank collection 5037, keeping those that open as
        /// OpsBox.
        /// </summary>
        private List<OpsBox> GetBoxes()
        {
            AcadServices.Bank.loadBank();
            GlobalId[] ids = AcadServices.Bank.getBankColl(5037);
            List<OpsBox> boxes = new List<OpsBox>();
            foreach (GlobalId id in ids)
            {
                OpsBox box = Net.OpenObject(id) as OpsBox;
                if (box != null)
                    boxes.Add(box);
            }
            return boxes;
        }

        /// <summary>
        /// Detaches the last link of the given direction from this group and deletes it. It does
        /// nothing when there is no such link.
        /// </summary>
        private void DeleteBoxConnection(bool isReturn)
		{
			OpsBoxLink link = null;
			foreach (AcadObjectRef slave in SlaveList)
			{
				OpsBoxLink boxLink = slave.RefObject as OpsBoxLink;
				if (boxLink != null && boxLink.IsReturn == isReturn)
				{
					link = boxLink;
				}
			}
			if (link != null)
			{
				RemoveSlave(link);
				link.Delete();
			}
		}

		/// <summary>
		/// The target's type chooses the path: a control device gets a link on a chosen socket,
		/// another box gets a group-to-group connection, and any other device gets a link of its
		/// own.
		/// </summary>
		public void AddConnection(IBusDevice device, bool isReturn)
		{
			IControlDevice controlDevice = device as IControlDevice;
			if (controlDevice != null)
			{
				// Вывод на плату GPC* или монтажный контроллер.
				AddBoxLinkToControlDevice(device, isReturn);
			}
			else
			{
				// Подключение на другой АКБ
				OpsBox boxLink = device as OpsBox;
				if (boxLink != null)
				{
					AddBoxToBoxConnection(boxLink);
				}
				else
				{
					// Подключение к SS100(120), IP500, другие устройства 
					OpsBoxLink link = null;
					// An existing link of the same direction under the device is reused, taking
					// the first match, so repeated picks do not pile up links.
					foreach (OpsBoxLink childLink in device.GetChildren<OpsBoxLink>(typeof(OpsBoxLink)))
					{
						if (childLink.IsReturn == isReturn)
						{
							link = childLink;
							break;
						}
					}
					if (link == null)
					{
						link = CreateBoxLink(device, isReturn);
						if(link == null)
							return;
						link.IsReturn = isReturn;
					}
					// Before the link is attached, this group's current link of that direction is
					// removed, keeping at most one forward and one return link.
					if (link.Master != this)
					{
						DeleteBoxConnection(isReturn);
						AddSlave(link);
					}
					link.Modify();
				    // A cable is copied from the device's upstream socket only when none is chosen
				    // yet (DbId zero or negative).
				    if (UsingCord.DbId <= 0)
				        SelectCableFromMaster(device);
				    if (Net != null)
						Net.SaveMeModifiedObjects();
				}
			}

            // Every path that is not cut short by a cancelled dialog or a failed link creation
            // ends by redrawing the parent box and raising PropertyGridImageChanged.
            OpsBox parentBox = ParentObject as OpsBox;
            if (parentBox != null)
                parentBox.UpdateImage();

            OnPropertyGridImageChanged(EventArgs.Empty);
		}

	    /// <summary>
	    /// Takes the master of the device's first child socket that has one. If that master is not
	    /// an OpsSlotSocket, or its cord id is not positive, this group's cord is left as it is.
	    /// </summary>
	    private void SelectCableFromMaster(IBusDevice device)
	    {
            OpsSlotSocket slave = null;
	        foreach (OpsSlotSocket socket in device.GetChildren<OpsSlotSocket>(typeof (OpsSlotSocket)))
	        {
	            if (socket.Master != null)
	            {
	                slave = socket.Master as OpsSlotSocket;
                    break;
	            }
	        }
	        if (slave == null)
	            return;
	        if (slave.UsingCord.DbId <= 0)
	            return;
            UsingCord.DbId = slave.UsingCord.DbId;
	    }

		/// <summary>
		/// Lets the user pick a group in the other box and cross-links the two. The partner then
		/// gets this group's cable (when one is set) and routing mode, and is saved.
		/// </summary>
		private void AddBoxToBoxConnection(OpsBox slaveBox)
		{
			using (BoxContactGroupViewerForm viewer = new BoxContactGroupViewerForm(slaveBox))
			{
				if (viewer.ShowDialog() != Forms.DialogResult.OK)
					return;
				if (viewer.SelectedContactGroup == null)
					return;
				MakeCgToCgConnection(this, viewer.SelectedContactGroup);
			    if (UsingCord.DbId > 0)
			        viewer.SelectedContactGroup.UsingCord.DbId = UsingCord.DbId;
                viewer.SelectedContactGroup.BoxCableRouting = BoxCableRouting;
			    viewer.SelectedContactGroup.SaveMe();
			}
		}

		/// <summary>
		/// Clears both directions on both groups first. The link created under cg1 becomes a slave
		/// of cg2 and the one under cg2 a slave of cg1, so each group's Device resolves to the
		/// other group. Both links are non-return.
		/// </summary>
		private void MakeCgToCgConnection(OpsBoxContactGroup cg1, OpsBoxContactGroup cg2)
		{
			cg1.DeleteBoxConnection(false);
			cg1.DeleteBoxConnection(true);
			cg2.DeleteBoxConnection(false);
			cg2.DeleteBoxConnection(true);
			OpsBoxLink link1 = cg1.CreateBoxLink(cg1, false);
			cg2.AddSlave(link1);
			OpsBoxLink link2 = cg2.CreateBoxLink(cg2, false);
			cg1.AddSlave(link2);
		}

		private void AddBoxLinkToControlDevice(IBusDevice device, bool isReturn)
		{
			// First deletes links under the device's sockets that belong to no group, so a freshly
			// created link is not confused with one left over from before.
			DeleteFreeBoxLinks(device);
			OpsBoxLink link = null;
			using (OpsServeTrainSelectionForm viewer = new OpsServeTrainSelectionForm())
			{
				List<IBusDevice> busDevices = new List<IBusDevice>() { device };
				viewer.SetData(busDevices, new List<GlobalId>());
				if (viewer.ShowDialog() != Forms.DialogResult.OK)
					return;
				if (viewer.SelectedSocket == null)
					return;


				OpsBox box = ParentObject as OpsBox;
				if (box == null)
					return;

				// The picked socket becomes a served train of the box before any link is looked up
				// or created on it.
				box.AddServeTrain(viewer.SelectedSocket);
				foreach (OpsBoxLink childLink in viewer.SelectedSocket.GetChildren<OpsBoxLink>(typeof(OpsBoxLink)))
				{
					// Only a link already owned by this group in the same direction is reused
					// here; unowned links were removed above.
					if (childLink.Master == this && childLink.IsReturn == isReturn)
						link = childLink;
				}

				if (link == null)
				{
					link = CreateBoxLink(viewer.SelectedSocket, isReturn);
					if(link == null)
						return;
					link.IsReturn = isReturn;
				}

				if (link.Master != this)
				{
					DeleteBoxConnection(isReturn);
					AddSlave(link);
				}
				
				// Установка основного кабеля
				if (viewer.SelectedSocket.Master != null)
				{
					OpsSlotSocket slotSocket = viewer.SelectedSocket.Master as OpsSlotSocket;
					if (slotSocket != null)
					{
						box.AddServeTrain(slotSocket);
						if (UsingCord.DbId < 0)
							UsingCord.DbId = slotSocket.UsingCord.DbId;;
					}
				}
				else if (viewer.SelectedSocket.Slaves.Count > 0)
				{
					if (UsingCord.DbId < 0)
						UsingCord.DbId = viewer.SelectedSocket.UsingCord.DbId;
				}
			}
            
            if(Net != null)
                Net.SaveMeModifiedObjects();
        }

        /// <summary>
        /// Deletes links under every socket of the device that have no Master, meaning no group has
        /// attached them with AddSlave.
        /// </summary>
        private void DeleteFreeBoxLinks(IBusDevice device)
        {
            foreach (OpsSlotSocket socket in device.GetChildren<OpsSlotSocket>(typeof(OpsSlotSocket)))
            {
                foreach (OpsBoxLink childLink in socket.GetChildren<OpsBoxLink>(typeof (OpsBoxLink)))
                {
                    if (childLink.Master == null)
                        childLink.Delete();
                }
            }
        }

		/// <summary>
		/// When the target lives on a paper (paperId above zero), that database is made current
		/// while the link is created, and the finally block restores it even if creation throws. It
		/// returns null when the creator does not produce an OpsBoxLink.
		/// </summary>
		private OpsBoxLink CreateBoxLink(IAcadObject device, bool isReturn)
		{
		    try
		    {
				if (device.AcId.paperId > 0)
                            AcadServices.Database.setDataBase(device.AcId.paperId);
				OpsBoxLink link = DoCreator.Create(typeof(OpsBoxLink)) as OpsBoxLink;
				if(link == null)
					return null;
                device.AddChild(link);
                link.IsReturn = isReturn;
				device.Modify();
				device.Modify();
                link.Modify();
				return link;
            }
            finally
            {
                if (device.AcId.paperId > 0)
                    AcadServices.Database.remDataBase();
            }
		}
        /// <summary>
        /// With no contacts the title is "Контакты отсутствуют". With WITHOUT_RETURN every side
        /// present gives "side: c1, c2", and sides are joined by "; ". Otherwise each side's
        /// GetContactName is used, joined by "; " when there are two sides.
        /// </summary>
        public void UpdateTitle()
        {
            List<OpsBoxContact> contacts = GetContacts();
            // Нет контактов
            if (contacts.Count == 0)
            {
                TitleName = "Контакты отсутствуют";
                return;
            }
            // В сторону ЛКП
            if (BoxCableRouting == OpsBoxCableRoutingEnum.WITHOUT_RETURN)
            {
                string systemOutgoingCables = String.Empty;
                foreach (OpsBoxContact contact in contacts)
                {
                    StringBuilder contactTitle = new StringBuilder();
                    for (int index = 0; index < contact.Contacts.Count; index++)
                    {
                        if (index != 0)
                            contactTitle.Append(", ");
                        contactTitle.Append(contact.Contacts[index]);
                    }
                    if (!string.IsNullOrEmpty(systemOutgoingCables))
                        systemOutgoingCables += "; ";
                    systemOutgoingCables += String.Format("{0}: {1}", contact.ContactSide, contactTitle);
                }
                TitleName = systemOutgoingCables;
                return;
            }
            // В сторону БУ или возврат кабеля на ЛКП
            if(contacts.Count == 1)
            {
                TitleName = contacts[0].GetContactName();
                return;
            }
            if (contacts.Count == 2)
            {
                string ol = String.Empty;
                ol += contacts[0].GetContactName();
                // The separator is added only when the first side's name is not empty, so an
                // unnamed A side does not leave a leading "; ".
                if (!string.IsNullOrEmpty(ol))
                    ol += "; ";
                ol += contacts[1].GetContactName();
                TitleName = ol;
            }
            
        }

        #region Реализация интерфейса IContainerOwnertCategorized
        public bool WireRouted { get; set; }

        public bool IsCanAddToObj
        {
            get { return false; }
        }
        public bool IsCanRemoveObj
        {
            get { return true; }
        }
        public bool IsCanUpObj
        {
            get { return false; }
        }
        public bool IsCanDownObj
        {
            get { return false; }
        }
        public bool IsCanReplaceObj
        {
            get { return false; }
        }

        /// <summary>
        /// Groups entries by which sides have contacts: one side gives "Сторона A" or "Сторона B",
        /// both give "A-B стороны", and none gives an empty string.
        /// </summary>
        public string Category
        {
            get
            {
                List<OpsBoxContact> contacts = GetContacts();
                if (contacts.Count == 1)
                {
                    if (contacts[0].ContactSide == OpsBoxLinkContactSide.B)
                        return "Сторона B";
                    return "Сторона A";
                }
                if (contacts.Count == 2)
                    return "A-B стороны";
                return string.Empty;
            }
        }

        public override Enum Image
        {
            get
            {
                return OpsImages.ContactGroup;
            }
        }
        #endregion

        #region Реализация интерфейса ICustomPropetyPage
        void ICustomPropetyPage.SetForm(Forms.Form form)
	    {
            StructureForm = form;
	    }

	    /// <summary>
	    /// Consumes the flag set by CreateBoxConnection, so a plan pick runs once per request.
	    /// Returning true reports that an action was taken.
	    /// </summary>
	    bool ICustomPropetyPage.DoAction()
	    {
	        if (_doAction)
	        {
	            _doAction = false;
                SelectDeviceFromPlan();
                return true;
	        }
	        return false;
	    }

        bool ICustomPropetyPage.IsOwnPropertyPage()
        {
            return false;
        }

        void ICustomPropetyPage.ShowProprtyPage()
        {
        }

        void ICustomPropetyPage.BeforShowPropPage()
        {
        }

        void ICustomPropetyPage.AfterShowPropPage()
        {
        }

        /// <summary>
        /// Highlights the box's served sockets and asks for an object on the plan. A plain device
        /// that is not yet fed from those sockets has its first socket with an OpsSlotSocket master
        /// found, and that master is added as a served train first. Without such a master the pick
        /// is dropped. Highlighting is reset even on early exit.
        /// </summary>
        private void SelectDeviceFromPlan()
        {
            OpsBox box = ParentObject as OpsBox;
            if (box == null)
                return;
            List<OpsSlotSocket> sockets = box.GetServeSocketList();

            try
            {
                HightLight(sockets);
                List<GlobalId> connectedDevices = GetConnectedDevices(sockets);
                GlobalId id = AcadServices.Selection.selectWo("\nУкажите объект");
                if (id.IsNull)
                    return;
                OpsDevice device = Net.OpenObject(id) as OpsDevice;
                if (device == null)
                    return;
                if (!(device is IControlDevice) && !(device is OpsBox) && !connectedDevices.Contains(id))
                {
                    OpsSlotSocket slave = null;
                    foreach (OpsSlotSocket socket in device.GetChildren<OpsSlotSocket>(typeof(OpsSlotSocket)))
                    {
                        if (socket.Master != null)
                        {
                            slave = socket.Master as OpsSlotSocket;
                            if (slave != null)
                                break;
                        }
                    }
                    if (slave == null)
                        return;
                    box.AddServeTrain(slave);
                }
                AddConnection(device, _isReturnEditingObject);
            }
            finally
            {
                Galmeria.CAE.CaeModule.HighlightService.Reset();
            }
        }

        /// <summary>
        /// Merges the four colour sets of every served socket into one highlight request.
        /// </summary>
        private void HightLight(List<OpsSlotSocket> sockets)
        {
            ConnectHighlightInfo info = new ConnectHighlightInfo();
            foreach (OpsSlotSocket socket in sockets)
            {
                ConnectHighlightInfo deviceInfo = socket.GetHighlightInfo();
                foreach (GlobalId id in deviceInfo.GreenObjects)
                    info.GreenObjects.Add(id);
                foreach (GlobalId id in deviceInfo.YellowObjects)
                    info.YellowObjects.Add(id);
                foreach (GlobalId id in deviceInfo.YellowGreenObjects)
                    info.YellowGreenObjects.Add(id);
                foreach (GlobalId id in deviceInfo.RedObjects)
                    info.RedObjects.Add(id);
            }
            HighlightService.HightlightStructure(info);
        }

        /// <summary>
        /// Collects the ids of devices whose sockets are slaves of the box's served sockets.
        /// SelectDeviceFromPlan uses these ids to skip the served-train step for devices that are
        /// already fed.
        /// </summary>
        private List<GlobalId> GetConnectedDevices(List<OpsSlotSocket> sockets)
        {
            List<GlobalId> connectedObjects = new List<GlobalId>();
            foreach (OpsSlotSocket socket in sockets)
            {
                foreach (IPortSlave slave in socket.Slaves)
                {
                    OpsSlotSocket slot = slave as OpsSlotSocket;
                    if (slot == null)
                        continue;
                    OpsDevice device = slot.ParentObject as OpsDevice;
                    if (device == null)
                        continue;
                    connectedObjects.Add(device.AcId);
                }
            }
            return connectedObjects;
        }
        #endregion

        #region Реализация интерфейса IPropertyGridImageProvider
	    /// <summary>
	    /// The form registered through ICustomPropetyPage.SetForm. CreateBoxConnection closes it to
	    /// trigger a plan pick.
	    /// </summary>
	    public Forms.Form StructureForm
	    {
            get { return _structureForm.Value; }
            set { _structureForm.Value = value; }
	    }
        private readonly ClearableSetNull<Forms.Form> _structureForm = new ClearableSetNull<Forms.Form>(null);
	    bool _doAction;
        bool _isReturnEditingObject;

	    ImageSource IPropertyGridImageProvider.PropertyGridImage
	    {
	        get
	        {
                // The image is the parent box's own image; there is none when the group is not
                // inside a box.
                OpsBox box = ParentObject as OpsBox;
                if (box == null)
                    return null;
	            return ((IPropertyGridImageProvider)box).PropertyGridImage;
	        }
	    }

        string IPropertyGridImageProvider.PropertyGridImagePath
        {
            get { return string.Empty; }
        }

        public event EventHandler PropertyGridImageChanged;
        public void OnPropertyGridImageChanged(EventArgs e)
        {
            // Copies the delegate first so that a handler removed between the null check and the
            // call cannot cause a null dereference.
            EventHandler tempEvent = PropertyGridImageChanged;
            if (tempEvent != null)
            {
                tempEvent(this, e);
            }
        }

        #endregion

        #region ToString
        public override string ToString()
        {
            return TitleName;
        }
        #endregion
    }
}
