/*
 * Models a distribution-box switching device that owns contact-group children and a container of
 * serve items, each pointing at a loop slot socket. The marking properties are derived from the
 * list of live served sockets and fall back to "X" unless exactly one socket is served. The box's
 * own property page runs a modal dialog loop for adding contact groups or acting on a selected
 * one, and calls Save when the loop ends. The property-grid picture is built lazily on first
 * request and rebuilt after groups are added or objects are deleted. Each rebuild raises
 * PropertyGridImageChanged and then the object-changed notification.
 */
using Galmeria.Acad;
using Galmeria.CAE;
using Galmeria.Data;
using Galmeria.OPS.Box;
using Galmeria.OPS.DbObjects;
using Galmeria.Studio.Forms;
using Galmeria.Utils.NetLib;
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Windows.Media;

namespace Galmeria.OPS
{
    /// <summary>
    /// Коммутатор на основе распределительной коробки.
    /// </summary>
    /// <remarks>Перекрестками называются любые схемы разветвлений.</remarks>
    [UgoType(5037, Version = version, Text = "Распределительные коробки")]
    [SpecTable(Text = "Распределительная коробка", Category = "Разное")]
    public sealed class OpsBox : OpsDevice, ICustomPropetyPage, IPropertyGridImageProvider
    {
        public const int version = 17;

        [SpecField(Text = "Привязка к БД")]
        public DbOpsBox Db { get { return DbRef as DbOpsBox; } }

        /// <summary>
        /// Supplies the empty database reference used when the box is not bound to a record; Db
        /// casts DbRef with "as", so it yields null whenever DbRef is not a DbOpsBox.
        /// </summary>
        protected override IDbObject EmptyDbRef()
        {
            return DbOpsBox.EmptyObjRef;
        }


        /// <summary>Если принимать во внимания, что контактная группа считается частью объекта
        /// то все что нужно сделать, что бы посчитать связь между объектом и шлейфом и учесть
        /// её при вычислении коэффициентов связности, это позволить контактной группе добавлять 
        /// право добавления объекта как потомка обекта коммутации.</summary>
        public override bool IsCanAddToObj
        {
            get
            {
                return true;
            }
        }

        /// <summary>
        /// Возвращает номер из подключенного оборудования
        /// </summary>
        [Markable("Номер ППК/СУ")] // Номер контрольно-приемного прибора/станции управления
        public string MarkControlDevice
        {
            get
            {
                var sockets = GetServeSocketList();

                // Zero sockets or several sockets make the control device ambiguous, so "X" is
                // returned; "X" is also returned when the single socket's parent does not
                // implement IControlDevice.
                if (sockets.Count != 1)
                    return "X";

                var socket = sockets[0];
                if (socket.ParentObject is IControlDevice)
                {
                    return (socket.ParentObject as IControlDevice).ControlDeviceNumber;
                }
                return "X";
            }
        }

        /// <summary>Возвращает название шлейфового разъема в штанге,
        /// если обслуживает одну штангу</summary>
        [Markable("Номер шлейфа")]
        public string MarkSlaveTrainNumber
        {
            get
            {
                List<OpsSlotSocket> sockets = GetServeSocketList();

                // The same single-socket rule applies here: with 0 or 2+ served sockets the loop
                // name is "X".
                if (sockets.Count != 1)
                    return "X";

                var socket = sockets[0];
                return socket.TrainName;
            }
        }

        // в пределах обслуживаемой картой шлейфа
        [Markable("Порядковый номер в шлейфе")]
        public string MarkTrainNumber
        {
            get
            {
                return TrainNumberForMarkingStr;
            }
        }
        public override string Category
        {
            get { return "Устройства коммутации"; }
        }

        public override Enum Image
        {
            get { return OpsImages.UnsolderBox; }
        }

        /// <summary>
        /// Returns an empty list when the box has no serve container. Items whose socket reference
        /// no longer resolves are skipped, so the count used by the markings counts only live
        /// sockets.
        /// </summary>
        public List<OpsSlotSocket> GetServeSocketList()
        {
            var list = new List<OpsSlotSocket>();
            var serveCont = GetChild<OpsBoxServeTrainsContainer>(typeof(OpsBoxServeTrainsContainer));

            if (serveCont == null)
            {
                return list;
            }
            var serveItems = serveCont.GetChildren<OpsBoxTrainServeItem>(typeof(OpsBoxTrainServeItem));
            foreach (var item in serveItems)
            {
                if (item.SlotSocketRef.RefObject == null)
                    continue;
                list.Add(item.SlotSocket);

            }

            return list;
        }

        void ICustomPropetyPage.SetForm(System.Windows.Forms.Form form)
        {
        }

        bool ICustomPropetyPage.DoAction()
        {
            return false;
        }

        bool ICustomPropetyPage.IsOwnPropertyPage()
        {
            return true;
        }

        void ICustomPropetyPage.ShowProprtyPage()
        {
            using (var form = new BoxForm())
            {
                form.SetBox(this);
                // Every existing contact group is given the structure form before the first
                // display.
                foreach (var cont in GetChildren<OpsBoxContactGroup>(typeof(OpsBoxContactGroup)))
                {
                    (cont as ICustomPropetyPage).SetForm(form);
                }
                // Each pass redisplays the dialog. An Ignore result starts creation of a new
                // contact group and loops again. A selected contact group has its DoAction run,
                // and the loop continues with that group reselected only while DoAction returns
                // true. Any other outcome ends the loop.
                while (true)
                {
                    form.ExpandTree();
                    form.ShowDialog();
                    if (form.DialogResult == DialogResult.Ignore)
                    {
                        AddNewContactGroup(form);
                    }
                    else if (form.SelectedObject is OpsBoxContactGroup)
                    {
                        var cont = form.SelectedObject as OpsBoxContactGroup;
                        if ((cont as ICustomPropetyPage).DoAction() == false)
                        {
                            break;
                        }
                        form.SetSelectedObject(cont);
                    }
                    else
                    {
                        break;
                    }
                }
                // Save is reached on every exit from the loop, including a plain close of the
                // dialog.
                Save();
            }
        }

        void ICustomPropetyPage.BeforShowPropPage()
        {
        }

        void ICustomPropetyPage.AfterShowPropPage()
        {
        }

        /// <summary>
        /// Clearing _updatePicture here stops the PropertyGridImage getter from rebuilding again.
        /// The change event fires only after the new image is stored, so handlers read the fresh
        /// picture.
        /// </summary>
        public void UpdateImage()
        {
            BoxImage = BoxImageBuilder.CreateImage(this);            
            _updatePicture = false;
            InvokePropertyGridImageChanged(EventArgs.Empty);
            OnObjectChanged();
        }

        /// <summary>
        /// Starts true so the first read of PropertyGridImage builds the picture.
        /// </summary>
        private bool _updatePicture = true;
        private ClearableSetNullWithoutDefCtor<ImageSource> _boxImage = new ClearableSetNullWithoutDefCtor<ImageSource>(null);
        private ImageSource BoxImage
        {
            get { return _boxImage.Value; }
            set { _boxImage.Value = value; }
        }

        ImageSource IPropertyGridImageProvider.PropertyGridImage
        {
            get
            {
                if (_updatePicture)
                {
                    UpdateImage();
                }
                return BoxImage;
            }
        }

        string IPropertyGridImageProvider.PropertyGridImagePath
        {
            // No file path is offered; the picture comes only from PropertyGridImage.
            get { return string.Empty; }
        }

        public event EventHandler PropertyGridImageChanged;
        public void InvokePropertyGridImageChanged(EventArgs e)
        {
            // The handler is copied to a local first, so an unsubscribe between the null check and
            // the call cannot turn it null.
            EventHandler handler = PropertyGridImageChanged;
            if (handler != null)
                handler(this, e);
        }

        /// <summary>
        /// If the creation dialog is cancelled or yields no group, nothing changes. Otherwise the
        /// box picture is rebuilt and the new group is linked to the structure form.
        /// </summary>
        private void AddNewContactGroup(Form structureForm)
        {
            int selectedWire;
            var contactsGr = ShowCreateContactGroupForm(out selectedWire);
            if (contactsGr == null)
            {
                return;
            }

            UpdateImage();
            contactsGr.StructureForm = structureForm;
        }

        /// <summary>
        /// Returns null without changing the box when the dialog is not confirmed with OK, when no
        /// contacts are selected, or when the creator does not produce an OpsBoxContactGroup.
        /// </summary>
        public OpsBoxContactGroup ShowCreateContactGroupForm(out int selectedWire)
        {
            selectedWire = -1;
            List<OpsBoxContact> selectedContacts;
            using (var createForm = new CreateNewContactGroup(this))
            {
                if (createForm.ShowDialog() != DialogResult.OK)
                    return null;

                selectedContacts = createForm.GetSelectedContacts();
            }
            if (selectedContacts.Count == 0)
            {
                return null;
            }
            var contactsGr = ToolwareModule.DoCreator.Create(typeof(OpsBoxContactGroup)) as OpsBoxContactGroup;
            if (contactsGr == null)
            {
                return null;
            }
            // Each selected contact is copied into a fresh OpsBoxContact, so the group does not
            // share contact lists with the dialog's objects. Side A fills AContacts and any other
            // side fills BContacts; a later contact on the same side replaces an earlier one. For
            // example, a selection of A{1,2} and B{3} gives AContacts {1,2} and BContacts {3}.
            foreach (var contact in selectedContacts)
            {
                var c = new OpsBoxContact();
                c.Contacts.AddRange(contact.Contacts);
                c.ContactSide = contact.ContactSide;
                if (c.ContactSide == OpsBoxLinkContactSide.A)
                {
                    contactsGr.AContacts = c;
                }
                else
                {
                    contactsGr.BContacts = c;
                }
            }
            // With one selected contact, the routing stays at the group's default value.
            if (selectedContacts.Count == 2)
            {
                contactsGr.BoxCableRouting = OpsBoxCableRoutingEnum.SAME_CABLE_RETURN;
            }

            // The title is built from the assigned contacts before the group is attached to the
            // box.
            contactsGr.UpdateTitle();

            AddChild(contactsGr);
            return contactsGr;
        }

        /// <summary>
        /// Получить список групп контактов, которые нельзя соединить с данной
        /// </summary>
        /// <param name="contactGroup"></param>
        public List<OpsBoxContactGroup> GetOpositeGroups(OpsBoxContactGroup contactGroup)
        {
            // For each contact set of the given group, the opposite side is taken. Every other
            // group is then collected if one of its contact sets on that side shares any contact
            // number. Example: the given group has A{1,2} and another group has B{2,5}; that other
            // group is added. A group that matches several contact sets is added once per match.
            var res = new List<OpsBoxContactGroup>();
            foreach (var selfContacts in contactGroup.GetContacts())
            {
                var contactSide = selfContacts.ContactSide == OpsBoxLinkContactSide.A ?
                    OpsBoxLinkContactSide.B : OpsBoxLinkContactSide.A;
                foreach (var cont in GetChildren<OpsBoxContactGroup>(typeof(OpsBoxContactGroup)))
                {
                    if (cont == contactGroup)
                    {
                        continue;
                    }
                    foreach (var contacts in cont.GetContacts())
                    {
                        if (contacts.ContactSide != contactSide)
                        {
                            continue;
                        }
                        if (selfContacts.ContainsContact(contacts.Contacts))
                        {
                            res.Add(cont);
                        }
                    }
                }
            }
            return res;
        }


        /// <summary>
        /// Добавить шлейфовый разъем для обслуживания.
        /// </summary>
        /// <param name="socket"></param>
        public void AddServeTrain(OpsSlotSocket socket)
        {
            // Returns without change in three cases: the socket has a Master, the box has no serve
            // container, or a live served socket already has the same AcId. Duplicates are
            // detected by AcId, not by reference.
            if (socket.Master != null)
                return;
            var serveCont = GetChild<OpsBoxServeTrainsContainer>(typeof(OpsBoxServeTrainsContainer));
            if (serveCont == null)
                return;

            foreach (var slot in GetServeSocketList())
            {
                if (socket.AcId == slot.AcId)
                    return;
            }


            var nItem = ToolwareModule.DoCreator.Create(typeof(OpsBoxTrainServeItem)) as OpsBoxTrainServeItem;
            if (nItem == null)
                return;
            nItem.SlotSocketRef.RefObject = socket;
            // The title joins the parent's and socket's names, e.g. parent "Panel 1" and socket
            // "L2" give "Panel 1: L2".
            nItem.TitleName = socket.ParentObject.TitleName + ": " + socket.TitleName;
            serveCont.AddChild(nItem);
        }


        /// <summary>
        /// A deleted contact group returns early after its own image rebuild, so the picture is not
        /// rebuilt twice. For any other object, including a non-serve item, the picture is still
        /// rebuilt once.
        /// </summary>
        internal void DeleteObject(IAcadObject delObj)
        {
            var gr = delObj as OpsBoxContactGroup;
            if (gr != null)
            {
                gr.Delete();
                UpdateImage();
                return;
            }
            var serveTrain = delObj as OpsBoxTrainServeItem;
            if (serveTrain != null)
            {
                serveTrain.Delete();

            }
            UpdateImage();
        }

        /// <summary>
        /// Loads the bank and gathers ids from three bank collections. It opens each id through the
        /// serve container's network and keeps only OpsDevice objects for the selection form. The
        /// box does nothing when it has no serve container or no network.
        /// </summary>
        internal void AddServeTrain()
        {
            var serveCont = GetChild<OpsBoxServeTrainsContainer>(typeof(OpsBoxServeTrainsContainer));
            if (serveCont == null)
                return;
            ToolwareModule.AcadServices.Bank.loadBank();
            List<GlobalId> ids = new List<GlobalId>(ToolwareModule.AcadServices.Bank.getBankColl(5007));
            ids.AddRange(ToolwareModule.AcadServices.Bank.getBankColl(5022));
            ids.AddRange(ToolwareModule.AcadServices.Bank.getBankColl(5033));
            var net = serveCont.Net;
            if (net == null)
                return;
            List<OpsDevice> devs = new List<OpsDevice>();
            foreach (var id in ids)
            {
                var dev = net.OpenObject(id) as OpsDevice;
                if (dev != null)
                    devs.Add(dev);
            }

            using (var form = new OpsServeTrainSelectionForm())
            {
                // The AcIds already served are passed to the form together with the devices.
                form.SetData(devs, GetUsedSocket(serveCont));
                if (form.ShowDialog() != DialogResult.OK)
                    return;

                // The chosen socket goes through the checking overload, so a Master-owned or
                // already served socket is not added.
                AddServeTrain(form.SelectedSocket);
            }
        }

        /// <summary>
        /// Items whose socket reference no longer resolves are left out, matching
        /// GetServeSocketList.
        /// </summary>
        private List<GlobalId> GetUsedSocket(OpsBoxServeTrainsContainer container)
        {
            List<GlobalId> list = new List<GlobalId>();
            foreach (var serveItem in container.GetChildren<OpsBoxTrainServeItem>(typeof(OpsBoxTrainServeItem)))
            {
                if (serveItem.SlotSocketRef.RefObject == null)
                    continue;
                list.Add(serveItem.SlotSocket.AcId);
            }
            return list;

        }

        public override bool IsDictate
        {
            get { return false; }
        }
    }
}
