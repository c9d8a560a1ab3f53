/*
 * Represents one connection (train) of a kit item in the properties tree. Its tree label, icon,
 * category and default label all come from the DbOpsLink held in DbSlotSocket. The link's LinkType
 * picks the family (bus, interface or power), and for power links ElLinkType picks input, output
 * or switch. Number and TrainName are stored and serialized here, and changing Number or the link
 * raises the text-change notification because the label depends on both. Copy and remove commands
 * run the base action and then ask the parent DbContactTrainProvider, if there is one, to renumber
 * its links.
 */
using System;
using System.Collections.Generic;
using Galmeria.Data;
using Galmeria.OPS;
using Galmeria.Reflection;
using Galmeria.Studio.Reflection;
using Galmeria.Studio.Tree;

namespace Galmeria.OPS.DbObjects {
    /// <summary>
    /// Шлейф
    /// </summary>
    [ItemSerializable]
    public class DbOpsTrainKitItem : DbKitItem {

        /// <summary>
        /// Тип устройств (адресные и т.п.)
        /// </summary>
        /// <returns></returns>
        public OpsBusSocketType GetDeviceSocketType() {
            // Delegates to the linked socket, so the result follows whatever link DbSlotSocket
            // holds at the time of the call.
            return this.DbSlotSocket.GetDeviceSocketType();
        }


        /// <summary>
        /// Имя в дереве св-в
        /// </summary>
        public override string Text {
            get {
                // Only power links get a direction tag. Bus and interface links, and power links
                // whose ElLinkType is none of the three cases, fall through to the plain "Number:
                // TrainName" form. Example: Number 2, TrainName "Подключение" and a power INPUT
                // link give "2: [IN] Подключение".
                if (this.DbSlotSocket.LinkType == OpsLinkTypeEnum.POWER) {
                    switch (this.DbSlotSocket.ElLinkType) {
                        
                        case ElLinkTypeEnum.INPUT:
                            return string.Format("{0}: [IN] {1}", this.Number, this.TrainName);
                        case ElLinkTypeEnum.OUTPUT:
                            return string.Format("{0}: [OUT] {1}", this.Number, this.TrainName);
                        case ElLinkTypeEnum.SWITCH:
                            return string.Format("{0}: [SW] {1}", this.Number, this.TrainName);
                        default:
                            break;                           
                    }
                   
                }
                
                return string.Format("{0}: {1}", this.Number, this.TrainName);
            }
        }

        /// <summary>
        /// Текст по умолчанию
        /// </summary>
        public string GetDefaultSocketLabel(int num) {

            // Unlike Text, this uses the caller's num and the link's DbName rather than Number and
            // TrainName. Example: num 3 on a BUS link named X gives "Шлейф №3: X", while an
            // INTERFACE label carries no number at all.
            switch (this.DbSlotSocket.LinkType) {
                    
                        

                case (OpsLinkTypeEnum.BUS):
                    return string.Format("Шлейф №{0}: {1}", num, this.DbSlotSocket.DbName);
                case (OpsLinkTypeEnum.INTERFACE):
                     return string.Format("Интерфейс {0}", this.DbSlotSocket.DbName);
                case (OpsLinkTypeEnum.POWER):
                      switch (this.DbSlotSocket.ElLinkType) {
                        case ElLinkTypeEnum.INPUT: 
                            return string.Format("Ввод №{0}: {1}", num, this.DbSlotSocket.DbName);
                       
                        case ElLinkTypeEnum.OUTPUT:
                             return string.Format("Вывод №{0}: {1}", num, this.DbSlotSocket.DbName);
                       
                        case ElLinkTypeEnum.SWITCH:
                             return string.Format("Реле №{0}: {1}", num, this.DbSlotSocket.DbName);
                       
                    // A power link with any other ElLinkType falls back to the current TrainName
                    // instead of throwing.
                    default:
                            return TrainName;
                      }
                // Link types other than bus, interface and power throw
                // ArgumentOutOfRangeException, the same rule that Category keeps.
                default:
                    throw new System.ArgumentOutOfRangeException();
            }

        }



        /// <summary>
        /// Номер в списке шлейфов
        /// </summary>
        [DatabaseSerializable]
        public int Number {
            get { return this._number; }
            set {
                _number = value;
                // Number is part of the tree label, so the tree is told that the text changed.
                this.OnTextChanged();
            }
        }
        private int _number;


        /// <summary>
        /// Имя шлейфа
        /// </summary>
        [PropertyOrder(100)]
        [Property(Text = "Имя", Category = "Свойства")]
        [DatabaseSerializable]
        public string TrainName {
            get { return this._trainName; }
            set {
                this._trainName = value;
                // The Text override above defines only a getter, so this assignment goes to the
                // base class Text setter. Reads still return the formatted label from that getter.
                this.Text = value;
            }
        }
        private string _trainName = "Подключение";


        /// <summary>
        /// Подключение
        /// </summary>
        [Property(Text = "Привязка к БД", Category = "Свойства", EditorType = typeof(DbEditorExistObject))]
        [PropertyOrder(101)]
        [DatabaseSerializable(PropertyType = DbSerializablePropertyType.DbObject)]
        public DbOpsLink DbSlotSocket {
            get { return this._dbSlotSocket; }
            set {
                this._dbSlotSocket = value;
                // The label, icon and category all depend on the link's types, so assigning a new
                // link triggers a text refresh.
                this.OnTextChanged();
            }
        }
        /// <summary>
        /// Starts with a fresh DbOpsLink so that the getters which dereference DbSlotSocket have an
        /// object before one is bound.
        /// </summary>
        private DbOpsLink _dbSlotSocket = new DbOpsLink();


        /// <summary>
        /// Типы устройств (адресные и т.п.)
        /// </summary>
        [PropertyOrder(102)]
        [Property(Text = "Типы устройств", Category = "Свойства", ReadOnly = true)]
        [DatabaseSerializable(PropertyType = DbSerializablePropertyType.DbObject)]
        public List<DbOpsDeviceType> DeviceTypes {
            // Computed from the linked socket on every read. The setter discards assigned values,
            // so the list always follows DbSlotSocket.
            get { return this.DbSlotSocket.GetDeviceTypes(); }
            set { }
        }



        /// <summary>
        /// Тип комманд для элемента
        /// </summary>
        public override List<ContextMenuCommandItem> GetMenuItems(bool isReadOnly) {
            var result = new List<ContextMenuCommandItem>();
            this.AddCopyMenuItem(isReadOnly, result, "Добавить копию");
            this.AddRemoveMenuItem(isReadOnly, result, "Удалить");
            return result;
        }



        protected override void CopyMenuItemClick(MenuItemClickEventArgs eventArgs) {

            // Parent is read before the base action so that the provider is still at hand if that
            // action changes this item's place in the tree.
            var train = this.Parent as DbContactTrainProvider;

            base.CopyMenuItemClick(eventArgs);


            if (train != null) {
                // After a copy is added, the provider renumbers its links so that Number values
                // match the new list.
                train.RenumberLinks();
            }

        }

        protected override void RemoveClick(MenuItemClickEventArgs eventArgs) {


            // Captured first because removing the item may detach it, after which Parent could no
            // longer lead to the provider.
            var train = this.Parent as DbContactTrainProvider;

            base.RemoveClick(eventArgs);

            if (train != null) {
                // Renumbering closes the gap that the removed item leaves in the remaining links'
                // Number values.
                train.RenumberLinks();
            }


        }

        #region Переопределения Image и Category

        /// <summary>
        /// Графическая репрезентация элемента в дереве св-в
        /// </summary>
        public override Enum Image {
            get
            {

                // Power links map ElLinkType to a wire icon. Every other case, including unmatched
                // power subtypes and all bus or interface links, uses the generic slot socket
                // image.
                if (this.DbSlotSocket.LinkType == OpsLinkTypeEnum.POWER) {


                    switch (this.DbSlotSocket.ElLinkType) {

                        case ElLinkTypeEnum.INPUT:
                            return ObjectLib.WireCommon.Images.CwDeviceInput;
                            
                        case ElLinkTypeEnum.OUTPUT:
                            return ObjectLib.WireCommon.Images.CwDeviceOut;
                        
                        case ElLinkTypeEnum.SWITCH:
                            return ObjectLib.WireCommon.Images.CwDeviceSwitch;
                       
                    }


                }

                return OpsImages.SlotSocket;

            }

         }

        /// <summary>
        /// Категория для элемента в дереве свойств
        /// </summary>
        public override string Category {

            get {

                // Groups items by link family in the tree. Any other LinkType throws, so a link
                // must be bus, interface or power before the item is shown.
                switch (this.DbSlotSocket.LinkType) {
                    case OpsLinkTypeEnum.BUS:
                        return "Шлейфы";
                    case OpsLinkTypeEnum.INTERFACE:
                        return "Интерфейсы";
                    case OpsLinkTypeEnum.POWER:
                        return "Электропитание";

                }

                throw new System.ArgumentOutOfRangeException();
            
            }

        }


        #endregion



    }
}
