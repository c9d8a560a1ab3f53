/*
 * Runtime object for a short circuit protection device on a line. Its marking properties follow
 * the master slot links upward. Where the node above is another protection device, the control
 * device mark and train number delegate to it, so chains of such devices are climbed one at a
 * time. The static GetShortCircuitProtectionDevice works the other way, from a bus device to the
 * protection device feeding it. Its tooltip adds slot socket details, and its common context menu
 * adds equipment choice commands.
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
    /// <summary>
    /// Устройство защиты от короткого замыкания
    /// </summary>
    [SpecTable(Category = "Разное", Text = "Устройства защиты от КЗ")]
    [UgoType(5044, Version = version, Text = "Устройства защиты от КЗ")]
    public sealed class OpsShortCircuitProtectionDevice : OpsDevice, IObjectContextMnuCommandProvider
        {
        #region константы
        /// <summary>version</summary>
        public const int version = 18;
        #endregion

        #region Description
        /// <summary>Объект в базе данных</summary>
        [SpecField(Text = "Привязка к БД")]
        public new DbOpsShortCircuitProtectionDevice Db
            { get { return DbRef as DbOpsShortCircuitProtectionDevice; } }

        /// <summary>Возвращает объект, которым инициализируется 'свойство объекта' DbRef при пустом DbId</summary>
        /// <returns> Объект для пустых полей
        /// </returns>
        protected override IDbObject EmptyDbRef()
            {
            return DbOpsShortCircuitProtectionDevice.EmptyObjRef;
            }

        /// <summary>Признак схемы</summary>
        /// <remarks>
        /// обоснование override: деление и нумерация шлейфов
        /// </remarks>
        public override bool IsCanAddToObj
            { get { return true; } }
        #endregion

        /// <summary>Изображение</summary>
        /// <value>The image.</value>
        public override Enum Image
            { get { return OpsImages.UnsolderBox; } }

        #region Методы
        /// <summary>Выдает строку с параметрами объекта</summary>
        /// <returns>Строку с параметрами объекта</returns>
        public override string GetTooltipString()
            {
            // The lines come in this order: label, library name, the connection line only when
            // GetMasterStr gives text, height, then slot socket lines. The height line here ends
            // with a newline, so MakeSlotSocketTooltips starts on a fresh line.
            var strB = new StringBuilder();
            strB.Append(Label + "\n");
            strB.Append("БД: " + Db.DbName + "\n");
            string master = GetMasterStr();
            if (!String.IsNullOrEmpty(master))
                strB.Append("Подключен: " + master + "\n");
            strB.Append("H = " + MountingHeight + "м.\n");

            MakeSlotSocketTooltips(strB);

            return strB.ToString();
            }

        #endregion

        #region нумерация

        /// <summary>Устройство ППК</summary>
        [Markable("Номер ППК")]
        public string MarkControlDevice
            {
            get
                {
                OpsControlDevice device = null;
                var nodeOfMasterSlot = GetNodeOfMasterSlot(this);

                // A protection device above makes this recurse into that device's own property, so
                // nested protection devices are climbed until another kind of node, or "X", is
                // reached.
                if (nodeOfMasterSlot is OpsControlDevice)
                    device = nodeOfMasterSlot as OpsControlDevice;
                else
                    if (nodeOfMasterSlot is OpsController)
                        device = GetNodeOfMasterSlot(nodeOfMasterSlot) as OpsControlDevice;
                    else
                        if (nodeOfMasterSlot is OpsShortCircuitProtectionDevice)
                            return (nodeOfMasterSlot as OpsShortCircuitProtectionDevice).MarkControlDevice;

                if (device == null)
                    return "X";

                return device.ControlDeviceNumber;
                }
            }

        /// <summary>Устройство СУ</summary>
        [Markable("Номер СУ")]
        public string MarkControllerDevice
            {
            get
                {
                string result = "";
                // Only a controller directly above counts. A control device or another protection
                // device above gives "X", as does a controller whose number is empty or null.
                // Example: a master node that is a controller numbered "2" gives "2".
                var ctrl = GetNodeOfMasterSlot(this) as OpsController;
                if (ctrl == null)
                    result = "X";
                if (ctrl != null)
                    result = ctrl.ControlDeviceNumber;

                if (String.IsNullOrEmpty(result))
                    return "X";

                return result;
                }
            }

        /// <summary>Номер шлейфа тока в СУ</summary>
        [Markable("Номер шлейфа")]
        public string MarkSlaveTrainNumber
            {
            get
                {
                // Only this device's own slave sockets are checked. The first one whose master is
                // an OpsSlotSocket decides the result; slave sockets with another kind of master
                // are skipped.
                foreach (OpsSlotSocket element in GetChildren<OpsSlotSocket>(typeof(OpsSlotSocket)))
                    {
                    if (element.IsSlotSlave)
                        {
                        var master = element.Master as OpsSlotSocket;
                        if (master != null)
                            {
                            // Behind another protection device the number is taken from that
                            // device recursively; otherwise it is the master socket's TrainName,
                            // or "X" when that is empty.
                            return master.MainAcadNodeOwner is OpsShortCircuitProtectionDevice
                                ? ((OpsShortCircuitProtectionDevice)master.MainAcadNodeOwner).MarkSlaveTrainNumber
                                : String.IsNullOrEmpty(master.TrainName) ? "X" : master.TrainName;
                            }
                        }
                    }
                // Reached when no slave socket has a socket master.
                return "X";
                }
            }


        /// <summary>Номер в шлейфе</summary>
        [Markable("Порядковый номер в шлейфе")]
        public string MarkTrainNumber
            { get { return TrainNumberForMarkingStr; } }

        #endregion

        /// <summary>The category.</summary>
        public override string Category
            { get { return "Устройства защиты от КЗ"; } }

        /// <summary>Вернуть устройство защиты от КЗ по устройству</summary>
        /// <param name="device">The device.</param>
        public static OpsShortCircuitProtectionDevice GetShortCircuitProtectionDevice(IBusDevice device)
            {
            // Scans the device's sockets in order and returns the protection device that owns the
            // master of the first linked socket, whether or not that socket is a slave. Sockets
            // with other masters are skipped, and null is returned when none match.
            var bi = device.GetChildren<OpsSlotSocket>(typeof(OpsSlotSocket));
            foreach (OpsSlotSocket bPoint in bi)
                {
                if (bPoint.Master != null)
                    {
                    var parentSocket = bPoint.Master as OpsSlotSocket;
                    if (parentSocket != null)
                        {
                        var shortCircuitProtectionDevice = parentSocket.ParentObject as OpsShortCircuitProtectionDevice;
                        if (shortCircuitProtectionDevice != null)
                            {
                            return shortCircuitProtectionDevice;
                            }
                        }
                    }
                }
            return null;
            }

        /// <summary>
        /// Метод добавляет в меню дополнительные пункты. Для меню приложения добавляет команды выбора оборудования
        /// </summary>
        /// <param name="menuType"> Тип вызываемого меню</param>
        public override void AppendMnuCommands(ContextMnuCommandType menuType)
            {
            // Base commands come first, and only the COMMON application menu also gets the
            // equipment choice commands.
            base.AppendMnuCommands(menuType);
            // приложение
            if (menuType == ContextMnuCommandType.COMMON)
                {
                OpsEquipOrderMnuCommand.AppendChooseEquipCommands();
                }
            }
        }
    }
