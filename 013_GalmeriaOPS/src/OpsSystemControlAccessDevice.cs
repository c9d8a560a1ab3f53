/*
 * Runtime object for an access control device, which can also be a reserve power supply unit,
 * depending on the type in its library record. Both the tooltip and the variant mark read that
 * type through Db. Callout data follows the same pattern as the other bus devices. The marks are
 * found by walking the master slot chain to a control device or controller.
 */
using System;
using Galmeria.Data;
using System.ComponentModel;
using System.Text;
using Galmeria.Acad;
using Galmeria.CAE;
using Galmeria.OPS.DbObjects;
using Galmeria.SCS;
namespace Galmeria.OPS
    {
    /// <summary>Система контроля управлением доступа</summary>
    [SpecTable(Category = "СКУД", Text = "Система контроля управлением доступа")]
    [UgoType(5026, Text = "Система контроля управлением доступа", Version = version)]
    public class OpsSystemControlAccessDevice : OpsDevice, ILabeledObjectEx
        {
        #region константы
        /// <summary>Резервный источник питания</summary>
        public const string RIP = "Резервный источник питания";
        /// <summary>SCA</summary>
        public const string SCA = "Система контроля управлением доступа";
        /// <summary>version</summary>
        public const int version = 17;
        #endregion

        #region FIELDS
        /// <summary>Объект в базе данных</summary>
        [SpecField(Text = "Привязка к БД")]
        public new DbOpsSystemControlAccessDevice Db
            { get { return DbRef as DbOpsSystemControlAccessDevice; } }
        #endregion

        #region PROTECTED_METHODS
        /// <summary>Возвращает объект, которым инициализируется 'свойство объекта' DbRef при пустом DbId</summary>
        /// <returns>Объект для пустых полей</returns>
        protected override IDbObject EmptyDbRef()
            {
            return DbOpsSystemControlAccessDevice.EmptyObjRef;
            }
        #endregion

        /// <summary>Виртуальные метки</summary>
        /// <returns>Строка с данными об извещателе</returns>
        public override string GetTooltipString()
            {
            var strB = new StringBuilder();
            strB.Append(Label + "\n");

            string tokenStr;
            // OTHER has no fixed text, so the user-entered DbOtherScaType is shown; every other
            // type shows the string EnumManager maps to it. An empty result drops the whole line
            // rather than printing a blank one.
            if (Db.DbScaType == OpsScaTypeEnum.OTHER)
                tokenStr = Db.DbOtherScaType;
            else
                tokenStr = Reflection.EnumManager.GetStringValue(typeof(OpsScaTypeEnum), Db.DbScaType);
            if (!String.IsNullOrEmpty(tokenStr))
                strB.Append(tokenStr + "\n");

            // Example result: label, type line, "БД: " with the record name, an optional
            // "Подключен: " line, then "H = " with the height and "м." and no trailing newline.
            strB.Append("БД: " + Db.DbName + "\n");
            string master = GetMasterStr();
            if (!String.IsNullOrEmpty(master))
                strB.Append("Подключен: " + master + "\n");
            strB.Append("H = " + MountingHeight + "м.");
            return strB.ToString();
            }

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
            // All out values are set up front, so the false returns for Attention, Callout and
            // unlisted types hand back NO_TYPE, null data and the same arrow value.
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
                // Connected callouts add the mounting height as a second string after the label.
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

        #region Нумерация
        /// <summary>Устройство ППК</summary>
        [Markable("Номер ППК")]
        public string MarkControlDevice
            {
            // The getter recomputes from the current master slot links on every read and stores
            // nothing.
            get
                {
                OpsControlDevice device = null;
                // The number is searched for in this order: a control device directly above, then
                // the control device above a controller, then whatever an intermediate protection
                // device reports.
                var nodeOfMasterSlot = GetNodeOfMasterSlot(this);

                if (nodeOfMasterSlot is OpsControlDevice)
                    device = nodeOfMasterSlot as OpsControlDevice;
                else
                    if (nodeOfMasterSlot is OpsController)
                        device = GetNodeOfMasterSlot(nodeOfMasterSlot) as OpsControlDevice;
                    else
                        if (nodeOfMasterSlot is OpsShortCircuitProtectionDevice)
                            return (nodeOfMasterSlot as OpsShortCircuitProtectionDevice).MarkControlDevice;

                // Returns "X" when nothing matches; an empty number from a device that was found
                // is passed through unchanged.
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

        /// <summary>Признак диктующего объекта</summary>
        /// <returns><c>true</c> if this instance is dictate; otherwise, <c>false</c>.</returns>
        public override bool IsDictate
            { get { return false; } }

        #region PUBLIC_PROPERTIES
        /// <summary>
        /// Изображение.
        /// </summary>
        public override Enum Image
            { get { return OpsImages.CardMachine; } }
        #endregion
        #region PUBLIC_METHODS
        /// <summary>Категория объекта</summary>
        public override string Category
            { get { return "СКУД"; } }
        #endregion
        /// <summary>Маркировка варианта</summary>
        public string MarkVariantId
            {
            get
                {
                // Only RESERVE_POWER_SUPPLY is marked as the reserve supply; OTHER and every
                // remaining type are marked as access control.
                return Db.DbScaType == OpsScaTypeEnum.RESERVE_POWER_SUPPLY ? RIP : SCA;
                }
            }
        }
    }
