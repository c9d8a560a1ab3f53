using System;
using Galmeria.Data;
using System.ComponentModel;
using System.Drawing.Design;
using System.Text;
using Galmeria.Data.UI;
using BaseUI = Galmeria.Studio.UI;
using Galmeria.Acad;
using Galmeria.CAE;
using Galmeria.ObjectLib.WireCommon;
using Galmeria.Reflection;
using Galmeria.OPS.DbObjects;
using Galmeria.SCS;

namespace Galmeria.OPS
    {
    /// <summary>Исполнительное устройство.</summary>
    [SpecTable(Category = "Исполнительные устройства", Text = "Исполнительные устройства")]
    [UgoType(5023, Text = "Исполнительные устройства (ОПС)", Version = version)]
    public class OpsExecutiveDevice : OpsDevice
        {
        #region CLASS_FIELDS
        ///<summary>version</summary>
        public new const int version = 17;
        #endregion

        #region Description

        /// <summary>Объект в базе данных</summary>
        [SpecField(Text = "Привязка к БД")]
        public new DbOpsExecutiveDevice Db
            { get { return DbRef as DbOpsExecutiveDevice; } }


        /// <summary>Возвращает объект, которым инициализируется 'свойство объекта' DbRef при пустом DbId</summary>
        /// <returns>Объект для пустых полей </returns>
        protected override IDbObject EmptyDbRef()
            {
            // Null until the library class has received its empty object.
            return DbOpsExecutiveDevice.EmptyObjRef;
            }

        /// <summary>Привязка к БД</summary>
        /// <remarks>для того, чтобы тип прибора записавался в базу</remarks>
        [Editor(typeof(DbIdEditor<OpsDeviceDbIdChangerButtonHandler>), typeof(UITypeEditor))]
        [RefreshProperties(RefreshProperties.All)]
        [PropPageButton(
            Text = "Привязка к БД",
            Icon = Galmeria.Data.Images.ChangeDbId,
            HandlerType = typeof(OpsDeviceDbIdChangerButtonHandler))]
        [TypeConverter(typeof(DbIdConverter))]
        [Property(
            Category = CommonCategories.Common,
            Text = "Привязка к БД")]
        [PropertyOrder(101)]
        public override int DbIdPrp
            {
            // Overridden only to attach the editor and button attributes; the value is still DbId.
            get { return DbId; }
            set { DbId = value; }
            }
        #endregion

        #region IAcadNoteableObject Members
        /// <summary>Реализация IAcadNoteableObject: предлагает тип выноски и данные для этой выноски</summary>
        /// <param name="type">Тип выносной выноски</param>
        /// <param name="noteType">Тип выдаваемой выноски</param>
        /// <param name="arrowType">The arrow type.</param>
        /// <param name="strData">Данные для заполнения выноски</param>
        /// <returns>
        /// 	<c>false</c>для вариантов выносных выносок <see cref="NoteTypeEnum.Attention"/> и  <see cref="NoteTypeEnum.Callout"/> иначе <c>true</c>
        /// </returns>
        public override bool GetNoteData(NoteTypeEnum type, out CadNoteTypeList noteType, out AcadNoteLineArrow arrowType, out string[] strData)
            {
            noteType = CadNoteTypeList.NO_TYPE;
            strData = null;
            arrowType = (AcadNoteLineArrow)(-1);
            switch (type)
                {
                case NoteTypeEnum.Attention:
                case NoteTypeEnum.Callout:
                    return false;
                case NoteTypeEnum.ArrowIndividual:
                    noteType = CadNoteTypeList.UP_LINE_TYPE;
                    strData = new[] { Label };
                    break;
                case NoteTypeEnum.ArrowConnected:
                    noteType = CadNoteTypeList.DBL_TYPE;
                    strData = new[] { Label, MountingHeight.ToString() };
                    break;
                default:
                    return false;
                }
            return true;
            }
        #endregion

        /// <summary>Признак диктующего объекта</summary>
        /// <returns><c>true</c> if this instance is dictate; otherwise, <c>false</c>.</returns>
        public override bool IsDictate
            { get { return false; } }

        /// <summary>Исполнительное устройство может быть схемным как выключатель</summary>
        public override bool IsMasterDevice
            {
            get
                {
                // Any master slot socket makes this device a master, whatever the base class
                // decides.
                if (GetMasterSlotSockets().Count > 0)
                    return true;
                return base.IsMasterDevice;
                }
            }

        #region Нумерация

        /// <summary>Устройство ППК</summary>
        [Markable("Номер ППК")]
        public string MarkControlDevice
            {
            get
                {
                OpsControlDevice device = null;
                // Resolves the panel through the controller or isolator chain, as the other
                // devices do.
                var nodeOfMasterSlot = GetNodeOfMasterSlot(this);

                if (nodeOfMasterSlot is OpsControlDevice)
                    device = nodeOfMasterSlot as OpsControlDevice;
                else
                    if (nodeOfMasterSlot is OpsController)
                        device = GetNodeOfMasterSlot(nodeOfMasterSlot) as OpsControlDevice;
                    else
                        if (nodeOfMasterSlot is OpsShortCircuitProtectionDevice)
                            return (nodeOfMasterSlot as OpsShortCircuitProtectionDevice).MarkControlDevice;

                // "X" is the marking when no panel is found.
                if (device == null)
                    return "X";

                return device.ControlDeviceNumber;
                }
            }

        /// <summary>Устройство СУ</summary>
        [Markable("Номер СУ")]
        public string MarkControllerDevice
            { get { return GetMarkOfControlDevice(); } }

        /// <summary>Номер шлейфа тока в СУ</summary>
        [Markable("Номер шлейфа")]
        public string MarkSlaveTrainNumber
            { get { return GetSlaveTrainNumber(); } }

        /// <summary>Номер в шлейфе</summary>
        [Markable("Порядковый номер в шлейфе")]
        public string MarkTrainNumber
            { get { return TrainNumberForMarkingStr; } }
        #endregion

        #region PUBLIC_METHODS

        /// <summary>
        /// Метод формирует текст всплывающей подсказки
        /// Виртуальные метки
        /// </summary>
        /// <returns>Строка с данными об извещателе</returns>
        public override string GetTooltipString()
            {
            var strB = new StringBuilder();
            strB.Append(Label + "\n");
            strB.Append("БД: " + Db.DbName + "\n");
            string master = GetMasterStr();
            if (!String.IsNullOrEmpty(master))
                strB.Append("Подключен: " + master + "\n");
            // The last line has no trailing newline.
            strB.Append("H = " + MountingHeight + "м.");
            return strB.ToString();
            }

        #endregion

        /// <summary>
        /// Категория объекта
        /// </summary>
        public override string Category
            { get { return "Исполнительные устройства"; } }

        /// <summary>Replace object in Acad.NET</summary>
        /// <value>Объект может быть заменен</value>
        public override bool IsCanReplaceObj
            { get { return true; } }

        /// <summary>Изображение.</summary>
        public override Enum Image
            {
            get { return OpsImages.ExecutiveDevice; }
            }

        }
    }
