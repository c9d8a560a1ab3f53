/*
 * Runtime object for a line end device placed on a drawing: it links to its library record,
 * supplies callout data and computes marking strings. The library record comes from DbRef, and
 * when the id is empty it comes from the shared empty object held by DbOpsBusEndDevice. The
 * marking properties walk up the master slot chain to build four marks: the control device number,
 * the controller mark, the train number in the controller and the position in the train.
 */
using System;
using Galmeria.Data;
using Galmeria.Acad;
using Galmeria.CAE;
using Galmeria.Kit;
using Galmeria.SCS;
using Galmeria.OPS.DbObjects;

namespace Galmeria.OPS
    {
    /// <summary>Устройство окончания шлейфа.</summary>
    [SpecTable(Category = "Разное", Text = "Устройство окончания шлейфа")]
    [UgoType(5008, Text = "Устройство окончания шлейфа", Version = version)]
    public class OpsBusEndDevice : OpsDevice
        {
        #region CLASS_FIELDS
        /// <summary>Версия</summary>
        public const int version = 17;
        #endregion

        #region FIELDS
        /// <summary>
        /// Объект в базе данных
        /// </summary>
        [SpecField(Text = "Привязка к БД")]
        public new DbOpsBusEndDevice Db
            { get { return DbRef as DbOpsBusEndDevice; } }
        #endregion

        #region PROTECTED_METHODS
        /// <summary>Возвращает объект, которым инициализируется 'свойство объекта' DbRef при пустом DbId</summary>
        /// <returns> Объект для пустых полей
        /// </returns>
        protected override IDbObject EmptyDbRef()
            {
            // Returns the static reference stored by DbOpsBusEndDevice.SetEmptyObject, which stays
            // null until that method has been called.
            return Galmeria.OPS.DbObjects.DbOpsBusEndDevice.EmptyObjRef;
            }
        #endregion

        #region PUBLIC_PROPERTIES
        /// <summary>Изображение.</summary>
        public override Enum Image
            { get { return OpsImages.BusEndDevice; } }
        #endregion

        #region PUBLIC_METHODS

        /// <summary>Признак диктующего объекта</summary>
        /// <returns><c>true</c> if this instance is dictate; otherwise, <c>false</c>.</returns>
        public override bool IsDictate
            { get { return false; } }

        #region GetNoteData
        /// <summary>Реализация IAcadNoteableObject: предлагает тип выноски и данные для этой выноски</summary>
        /// <param name="type">Тип выносной выноски</param>
        /// <param name="noteType">Предлагаемый тип выноски</param>
        /// <param name="arrowType">The arrow type.</param>
        /// <param name="strData">Предлагаемые строки данных для заполнения выноски</param>
        public override bool GetNoteData(NoteTypeEnum type, out CadNoteTypeList noteType, out AcadNoteLineArrow arrowType, out string[] strData)
            {
            // Every out parameter is assigned before the switch because the early false returns
            // leave the method without touching them again. arrowType keeps this cast value on
            // every path.
            noteType = CadNoteTypeList.NO_TYPE;
            strData = null;
            arrowType = (AcadNoteLineArrow)(-1);
            switch (type)
                {
                // Attention, Callout and any type not listed return false with NO_TYPE and null
                // data.
                case NoteTypeEnum.Attention:
                case NoteTypeEnum.Callout:
                    return false;
                case NoteTypeEnum.ArrowIndividual:
                    noteType = CadNoteTypeList.UP_LINE_TYPE;
                    strData = new[] { Label };
                    break;
                // A connected callout has two lines: the label and the mounting height as text.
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
            get
                {
                OpsControlDevice device = null;
                // The master slot node decides where the number comes from. A control device is
                // used directly. For a controller, the controller's own master node is taken
                // instead. A short circuit protection device hands the question to its own
                // MarkControlDevice, which repeats the same walk from its position.
                var nodeOfMasterSlot = GetNodeOfMasterSlot(this);

                if (nodeOfMasterSlot is OpsControlDevice)
                    device = nodeOfMasterSlot as OpsControlDevice;
                else
                    if (nodeOfMasterSlot is OpsController)
                        device = GetNodeOfMasterSlot(nodeOfMasterSlot) as OpsControlDevice;
                    else
                        if (nodeOfMasterSlot is OpsShortCircuitProtectionDevice)
                            return (nodeOfMasterSlot as OpsShortCircuitProtectionDevice).MarkControlDevice;

                // Any other node, no node, or a controller whose master is not a control device
                // yields "X"; an empty ControlDeviceNumber is returned as it is.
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

        /// <summary>Категория объекта</summary>
        public override string Category
            { get { return "Устройство окончания шлейфа"; } }

        #endregion PUBLIC_METHODS


        }
    }
