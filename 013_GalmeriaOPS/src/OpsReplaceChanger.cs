/*
 * Replaces the socket structure of one drawing device with the structure of a chosen database
 * object. The constructor captures the device's current sockets at once. IsDeviceSuitable tests a
 * candidate against those sockets. UpdateDevice rewrites the device from the candidate, renumbers
 * and names its sockets, copies the database id and saves. Both entry points reload the
 * candidate's items into the shared dictionary before use, because the suitability check consumes
 * those lists.
 */
using Galmeria.Acad;
using Galmeria.Data;
using System;

namespace Galmeria.OPS
{
    /// <summary>
    /// Заменяет структуру разьемов устройства на структуру из БД
    /// </summary>
    internal class OpsReplaceChanger
    {
        private OpsTrainStructureDictionary _structureDictionary;

        /// <summary>
        /// Конструктор
        /// </summary>
        public OpsReplaceChanger(Type dbObjType, AcadObject obj)
        {
            // The device's children are classified here, so every later comparison uses the
            // structure the device had when the changer was built.
            _structureDictionary = new OpsTrainStructureDictionary(obj);
            _structureDictionary.InitObject();
            DbObjectType = dbObjType;
        }

        /// <summary>
        /// Тип обьекта БД
        /// </summary>
        public Type DbObjectType { get; private set; }

        /// <summary>
        /// Обновить устройство по обьекту БД
        /// </summary>
        public void UpdateDevice(object dbObj)
        {
            // Objects that are not contact-train providers are ignored and leave the device
            // untouched.
            DbContactTrainProvider provider = dbObj as DbContactTrainProvider;
            if (provider == null)
                return;
            UpdateControlDeviceStructure(provider);
        }

        private void UpdateControlDeviceStructure(DbContactTrainProvider dbCd)
        {
            _structureDictionary.DbInstance = dbCd;
            // The database lists must be rebuilt here, because an earlier IsDeviceSuitable call
            // removes matched items from them.
            _structureDictionary.InitDbObject();
            _structureDictionary.UpdateDevice();
            RenumberSocket(_structureDictionary.Instance);
            IDbIdProvider idProvider = _structureDictionary.Instance as IDbIdProvider;
            if (idProvider != null)
                idProvider.DbId = dbCd.DbId;
            // The id is assigned before Save so the saved state carries the chosen object's DbId.
            _structureDictionary.Instance.Save();
        }

        /// <summary>
        /// Перенумеровать разьемы устройства
        /// </summary>
        private void RenumberSocket(AcadObject device)
        {
            // Each numbered group keeps its own counter, so bus, input, output and relay sockets
            // each start at 1. Interface sockets are named but not numbered, and power sockets of
            // any other electrical kind keep their names.
            int busNumber = 1;
            int inputNumber = 1;
            int outputNumber = 1;
            int switchNumber = 1;
            foreach (OpsSlotSocket socket in device.GetChildren<OpsSlotSocket>(typeof(OpsSlotSocket)))
            {
                switch (socket.Db.LinkType)
                {
                    case OpsLinkTypeEnum.BUS:
                        NumberCurrenSocket(socket, "Шлейф", ref busNumber);
                        break;
                    case OpsLinkTypeEnum.INTERFACE:
                        socket.Name = string.Format("Интерфейс {0}", socket.Db.DbName);
                        break;
                    case OpsLinkTypeEnum.POWER:
                        switch (socket.Db.ElLinkType)
                        {
                            case ElLinkTypeEnum.INPUT:
                                NumberCurrenSocket(socket, "Ввод", ref inputNumber);
                                break;
                            case ElLinkTypeEnum.OUTPUT:
                                NumberCurrenSocket(socket, "Вывод", ref outputNumber);
                                break;
                            case ElLinkTypeEnum.SWITCH:
                                NumberCurrenSocket(socket, "Реле", ref switchNumber);
                                break;
                        }
                        break;
                    default:
                        // Any other link type stops renumbering with ArgumentOutOfRangeException,
                        // and sockets already visited stay renamed.
                        throw new ArgumentOutOfRangeException();
                }
            }
        }

        /// <summary>
        /// Sets TrainName to the number and builds the name from prefix, number and database name,
        /// then advances the caller's counter through ref. Example: with the counter at 2, the
        /// socket gets TrainName "2" and the counter becomes 3.
        /// </summary>
        private void NumberCurrenSocket(OpsSlotSocket socket, string prefix, ref int number)
        {
            socket.TrainName = number.ToString();
            socket.Name = string.Format("{0} №{1}: {2}", prefix, number, socket.Db.DbName);
            number = number + 1;
        }

        /// <summary>
        /// Подходит ли обьект БД для замены устройства
        /// </summary>
        public bool IsDeviceSuitable(object dbObj)
        {
            // Database objects that are not bus devices are accepted without any structure check.
            if (!OpsTrainStructureDictionary.IsBusDevice(dbObj))
                return true;
            DbContactTrainProvider provider = dbObj as DbContactTrainProvider;
            if (provider == null)
                return false;
            _structureDictionary.DbInstance = dbObj as DbContactTrainProvider;
            _structureDictionary.InitDbObject();
            return _structureDictionary.IsDeviceSuitable();
        }
    }
}
