/*
 * Defines the drawing object for control and operation devices. It always reports itself as a
 * master device that dictates and starts a new train, and it cannot be replaced. Its marking
 * properties take the control panel number from the node in its master slot, and the train numbers
 * and control number from base-class helpers. For marking connected equipment, it offers its own
 * ControlDeviceNumber as the master device number. Its common context menu gets the
 * equipment-order command as well.
 */
using System;
using System.ComponentModel;
using System.Drawing.Design;
using Galmeria.Acad;
using Galmeria.CAE;
using Galmeria.Common.Nets;
using Galmeria.Data;
using Galmeria.Data.UI;
using Galmeria.Kit;
using Galmeria.ObjectLib.WireCommon;
using Galmeria.Reflection;
using Galmeria.SCS;
using Galmeria.Utils;

namespace Galmeria.OPS
{
    [UgoType(5033, Version = version, Text = "Устройства контроля и управления")]
    [SpecTable(Text = "Устройства контроля и управления", Category = "Приборы приемно-контрольные")]
    public sealed class OpsControlAndOperationDevice : OpsDevice, IControlDevice, IObjectContextMnuCommandProvider,
                                              IMasterDeviceNumberProvider
    {
        /// <summary>
        /// The UgoType attribute on this class reads this constant as its version.
        /// </summary>
        public const int version = 17;

        [SpecField(Text = "Привязка к БД")]
        public Galmeria.OPS.DbObjects.DbOpsControlAndOperationDevice Db
        {
            // Returns null when the bound database object is not a DbOpsControlAndOperationDevice.
            get { return DbRef as Galmeria.OPS.DbObjects.DbOpsControlAndOperationDevice; }
        }

        protected override Data.IDbObject EmptyDbRef()
        {
            // Returns the static empty object shared by all records of that database type.
            return Galmeria.OPS.DbObjects.DbOpsControlAndOperationDevice.EmptyObjRef;
        }

        [TypeConverter(typeof(DbIdConverter))]
        [PropertyOrder(101)]
        [PropPageButton(Text = "Привязка к БД", Icon = Galmeria.Acad.Images.Edit, HandlerType = typeof(OpsDeviceDbIdChangerButtonHandler))]
        [Editor(typeof(DbIdEditor<OpsDeviceDbIdChangerButtonHandler>), typeof(UITypeEditor))]
        [Reflection.Property(Text = "Привязка к БД", Category = CommonCategories.Common)]
        [RefreshProperties(RefreshProperties.All)]
        public override int DbIdPrp { get { return DbId; } set { DbId = value; } }

        [Reflection.Property(Text = "Номер СУ", Category = "1. Характеристики")]
        [UgoProperty]
        public string ControlDeviceNumber { get; set; }

        /// <summary>
        /// Always true, so each such device starts a new train.
        /// </summary>
        public bool IsStartNewTrain
        {
            get { return true; }
        }

        public override bool IsDictate
        {
            get { return true; }
        }

        public override bool IsMasterDevice
        {
            get { return true; }
        }

        public override Enum Image
        {
            get { return OpsImages.Controller; }
        }

        public override bool IsCanReplaceObj
        {
            get
            {
                return false;
            }
        }

        [Markable("Номер ППК")]
        public string ControlDevice
        {
            get
            {
                // Any master-slot node that is not an OpsControlDevice, including none at all,
                // gives the mark "X".
                OpsControlDevice parentControlDevice = GetNodeOfMasterSlot(this) as OpsControlDevice;
                if (parentControlDevice == null)
                    return "X";
                return parentControlDevice.ControlDeviceNumber;
            }
        }

        [Markable("Номер СУ")]
        public string MarkControllerDevice
        {
            get
            {
                return GetMarkOfControlDevice();
            }
        }

        [Markable("Порядковый номер в шлейфе")]
        public string MarkTrainNumber
        {
            get
            {
                return TrainNumberForMarkingStr;
            }
        }

        [Markable("Номер шлейфа")]
        public string MarkSlaveTrainNumber
        {
            get
            {
                return GetSlaveTrainNumber();
            }
        }

        public override string Category
        {
            get { return "Устройства контроля и управления"; }
        }

        /// <summary>
        /// Заполнение контекстного меню
        /// </summary>
        public override void AppendMnuCommands(ContextMnuCommandType menuType)
        {
            base.AppendMnuCommands(menuType);
            // The equipment-order command is added only to the COMMON menu, after the base items.
            if (menuType == ContextMnuCommandType.COMMON)
                OpsEquipOrderMnuCommand.AppendChooseEquipCommands();
        }

        /// <summary>
        /// Определяет номер присоединяемого оборудования
        /// для маркировки.
        /// </summary>
        public string MasterDeviceNumber
        {
            // Returns null until ControlDeviceNumber has been set.
            get { return ControlDeviceNumber; }
        }
    }
}
