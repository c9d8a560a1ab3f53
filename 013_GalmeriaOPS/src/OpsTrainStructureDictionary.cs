/*
 * Matches the socket children of one drawing device against the kit items of a database
 * contact-train object, grouped by socket type. InitObject groups the device's children with
 * occupied ports first, and InitDbObject groups the database items in their own order.
 * IsDeviceSuitable then checks that each occupied port finds its own matching item. UpdateDevice
 * pairs objects and items by position for five socket types, copying data, deleting surplus
 * objects and creating absent ones through DeviceCreator, then moves the processed objects to the
 * end of the device's content list. Because the suitability check removes matched items,
 * InitDbObject must run again before UpdateDevice.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Galmeria.Data;
using Galmeria.Acad;
using Galmeria.CAE;
using Galmeria.OPS.DbObjects;

namespace Galmeria.OPS
{
    /// <summary>
    /// Хендлер для формирования списка сокетов типа IBusDevice
    /// </summary>
    public class OpsTrainStructureDictionary
    {
        /// <summary>
        /// Collects objects in their final order while UpdateDevice() runs and is null at all other
        /// times, so the per-type UpdateDevice can only run inside it.
        /// </summary>
        private List<Acad.IAcadObject> _newOrder;

        /// <summary>
        /// Создатель обьектов оборудования
        /// </summary>
        public static IOpsDeviceCreator DeviceCreator { get; set; }

        /// <summary>
        /// Определить, является ли обьект подключаемым к шине
        /// </summary>
        /// <param name="dbObj"></param>
        /// <returns></returns>
        public static bool IsBusDevice(object dbObj)
        {
            // Any other object, including null, counts as a bus device.
            if (dbObj is OpsBox || dbObj is DbOpsBusEndDevice) return false;
            return true;
        }


        /// <summary>
        /// Both maps hold one list per socket type, and list order decides which object is paired
        /// with which database item.
        /// </summary>
        private Dictionary<OpsBusSocketType, List<DbOpsTrainKitItem>> dbStruct = new Dictionary<OpsBusSocketType, List<DbOpsTrainKitItem>>();
        private Dictionary<OpsBusSocketType, List<IAcadObject>> objStruct = new Dictionary<OpsBusSocketType, List<IAcadObject>>();

        /// <summary>
        /// Конструктор
        /// </summary>
        /// <param name="obj"></param>
        public OpsTrainStructureDictionary(AcadObject obj)
        {
            this.Instance = obj;
        }

        /// <summary>
        /// Формирует список BusSocketType и интерфейсов
        /// </summary>
        public void InitObject()
        {
            objStruct.Clear();
            // Each child goes into exactly one group. Slot sockets are grouped by their database
            // socket type, while feeders, consumer sections and switch sections go into fixed
            // power groups, and anything else goes into NONE.
            foreach (AcadObject socket in this.Instance.GetChildren<AcadObject>(typeof(AcadObject)))
            {
                OpsSlotSocket slotSocket = socket as OpsSlotSocket;
                if (slotSocket != null)
                {
                    this.AddObjectSocket(slotSocket.Db.GetDeviceSocketType(), slotSocket);
                    continue;
                }
                CaeFider fider = socket as CaeFider;
                if (fider != null)
                {
                    this.AddObjectSocket(OpsBusSocketType.PW_FIDER, fider);
                    continue;
                }
                Electrica.CaeConsumerSection consSection = socket as Electrica.CaeConsumerSection;
                if (consSection != null)
                {
                    this.AddObjectSocket(OpsBusSocketType.PW_INPUT, consSection);
                    continue;
                }
                Electrica.ElSwitchSection switchSection = socket as Electrica.ElSwitchSection;
                if (switchSection != null)
                {
                    this.AddObjectSocket(OpsBusSocketType.PW_SWITCH, switchSection);
                    continue;
                }
                this.AddObjectSocket(OpsBusSocketType.NONE, socket);
            }

            // Putting occupied ports first means positional pairing keeps them, and surplus
            // deletion removes free sockets first.
            foreach (List<IAcadObject> socketList in this.objStruct.Values)
                this.SortByUsing(socketList);
        }

        /// <summary>
        /// Формирует список BusSocketType и интерфейсов
        /// </summary>
        public void InitDbObject()
        {
            dbStruct.Clear();
            foreach (DbOpsTrainKitItem socket in DbInstance.GetChildren<DbOpsTrainKitItem>())
            {
                this.AddDbObjectSocket(socket.GetDeviceSocketType(), socket);
            }
        }

        /// <summary>
        /// Обновить устройство
        /// </summary>
        public void UpdateDevice()
        {
            // Non-bus database objects leave the device unchanged.
            if (!IsBusDevice(DbInstance))
                return;
            _newOrder = new List<Acad.IAcadObject>();
            try
            {
                // This call order fixes the order of the groups in the content list. Objects of
                // groups not listed here, such as NONE, are not paired and remain ahead of the
                // reordered objects.
                UpdateDevice(OpsBusSocketType.INTERFACE);
                UpdateDevice(OpsBusSocketType.BUS);
                UpdateDevice(OpsBusSocketType.PW_INPUT);
                UpdateDevice(OpsBusSocketType.PW_FIDER);
                UpdateDevice(OpsBusSocketType.PW_SWITCH);
                SortBus();
            }
            finally
            {
                _newOrder = null;
            }
        }

        /// <summary>
        /// Добавить/удалить нужное кол-во разьемов
        /// </summary>
        /// <param name="sType"></param>
        public void UpdateDevice(OpsBusSocketType sType)
        {
            // A type absent from either map counts as an empty list. So a type present only in the
            // database creates all its objects, and a type present only on the device has all its
            // objects deleted.
            List<DbOpsTrainKitItem> dbTrain;
            dbStruct.TryGetValue(sType, out dbTrain);
            List<IAcadObject> objTrain;
            objStruct.TryGetValue(sType, out objTrain);
            if (dbTrain == null)
                dbTrain = new List<DbOpsTrainKitItem>();
            if (objTrain == null)
                objTrain = new List<IAcadObject>();

            // Objects and items are paired by index. Example: with 4 objects and 2 items, the
            // first 2 objects get data and stay, and objects 3 and 4 are deleted. With 3 objects
            // and 5 items, 3 objects get data and 2 new slots are created from items 4 and 5.
            if (objTrain.Count == dbTrain.Count)
            {
                for (int i = 0; i < objTrain.Count; ++i)
                {
                    CopyDataFromDb(dbTrain[i], objTrain[i]);
                    _newOrder.Add(objTrain[i]);
                }
            }
            else if (objTrain.Count > dbTrain.Count)
            {
                for (int i = 0; i < dbTrain.Count; ++i)
                {
                    CopyDataFromDb(dbTrain[i], objTrain[i]);
                    _newOrder.Add(objTrain[i]);
                }
                for (int i = dbTrain.Count; i < objTrain.Count; ++i)
                {
                    objTrain[i].Delete();
                }
            }
            else if (objTrain.Count < dbTrain.Count)
            {
                int i;
                for (i = 0; i < objTrain.Count; ++i)
                {
                    CopyDataFromDb(dbTrain[i], objTrain[i]);
                    _newOrder.Add(objTrain[i]);
                }
                List<DbOpsTrainKitItem> newDbSockets = new List<DbOpsTrainKitItem>();
                for (i = objTrain.Count; i < dbTrain.Count; ++i)
                {
                    newDbSockets.Add(dbTrain[i]);
                }
                // DeviceCreator must be assigned beforehand, and the created objects follow the
                // reused objects of the same type.
                List<AcadObject> newObjs = DeviceCreator.CreateOpsDeviceSlotsEx(this.Instance, newDbSockets);
                _newOrder.AddRange(newObjs);
            }
        }

        /// <summary>
        /// Перенести объекты в новом порядке
        /// </summary>
        private void SortBus()
        {
            // Removing and then re-adding moves each processed object to the end of the content
            // list in _newOrder order; deleted objects are never in _newOrder.
            foreach (IAcadObject socket in _newOrder)
                this.Instance.ContentList.Remove(socket);
            foreach (IAcadObject socket in _newOrder)
                this.Instance.ContentList.Add(socket);
            Instance.OnObjectStructChanged();
        }

        /// <summary>
        /// Копировать данные из БД
        /// </summary>
        /// <param name="trainItem"></param>
        /// <param name="obj"></param>
        private void CopyDataFromDb(DbOpsTrainKitItem trainItem, IAcadObject obj)
        {
            // Slot sockets take the DbId of the item's database link, while feeders and sections
            // take the item's TrainName as their title; other objects are left as they are.
            OpsSlotSocket slotSocket = obj as OpsSlotSocket;
            if (slotSocket != null)
                slotSocket.DbId = trainItem.DbSlotSocket.DbId;
            CaeFider fider = obj as CaeFider;
            if (fider != null)
                fider.TitleName = trainItem.TrainName;
            Electrica.ElSwitchSection switchSection = obj as Electrica.ElSwitchSection;
            if (switchSection != null)
                switchSection.TitleName = trainItem.TrainName;
            Electrica.CaeConsumerSection consSection = obj as Electrica.CaeConsumerSection;
            if (consSection != null)
                consSection.TitleName = trainItem.TrainName;
        }

        /// <summary>
        /// Сортирует интерфейсы согласно их использованию
        /// </summary>
        /// <param name="objList"></param>
        private void SortByUsing(List<IAcadObject> objList)
        {
            // Example: [free A, occupied B, free C] becomes [B, A, C], and the order within each
            // part is kept.
            if (objList.Count <= 1)
                return;
            List<IAcadObject> firstList = new List<IAcadObject>();
            List<IAcadObject> secondList = new List<IAcadObject>();
            foreach (IAcadObject obj in objList)
            {
                //Если разьем занят - переносим его в начало списка
                if ((obj as IPort) != null && (obj as IPort).Slaves.Count > 0)
                    firstList.Add(obj);
                else
                    secondList.Add(obj);
            }
            objList.Clear();
            objList.AddRange(firstList);
            objList.AddRange(secondList);
        }

        private void AddObjectSocket(OpsBusSocketType sType, AcadObject socket)
        {
            List<IAcadObject> typeList;
            if (this.objStruct.TryGetValue(sType, out typeList))
            {
                typeList.Add(socket);
                return;
            }
            typeList = new List<IAcadObject>();
            typeList.Add(socket);
            this.objStruct.Add(sType, typeList);
        }

        private void AddDbObjectSocket(OpsBusSocketType sType, DbOpsTrainKitItem socket)
        {
            List<DbOpsTrainKitItem> typeList;
            if (dbStruct.TryGetValue(sType, out typeList))
            {
                typeList.Add(socket);
                return;
            }
            typeList = new List<DbOpsTrainKitItem>();
            typeList.Add(socket);
            dbStruct.Add(sType, typeList);
        }

        /// <summary>
        /// Обьект
        /// </summary>
        public Acad.AcadObject Instance { get; private set; }

        public DbContactTrainProvider DbInstance { get; set; }

        /// <summary>
        /// Подходит ли данное оборудование по структуре шины
        /// </summary>
        /// <returns></returns>
        internal bool IsDeviceSuitable()
        {
            // Free ports and non-port objects need no match, so a device fails only when an
            // occupied port finds no item.
            foreach (OpsBusSocketType sType in this.objStruct.Keys)
            {
                foreach (var socket in this.objStruct[sType])
                {
                    IPort port = socket as IPort;
                    if (port == null || port.Slaves.Count <= 0)
                        continue;
                    //Из словаря выбираем подходящий разьем
                    DbOpsTrainKitItem dbSocket = GetOpsTrainSocket(socket, sType);
                    if (dbSocket == null)
                        return false;
                }
            }
            return true;
        }

        /// <summary>
        /// Выбирает из словаря разьем
        /// </summary>
        /// <param name="objVal"></param>
        /// <param name="key"></param>
        /// <returns></returns>
        private DbOpsTrainKitItem GetOpsTrainSocket(IAcadObject objVal, OpsBusSocketType key)
        {
            // A slot socket takes the first item that passes IsSuitableSlotSocketLink, and a
            // feeder or section takes the first item of its group. Any other object, or a type
            // with no database group, gets null.
            List<DbOpsTrainKitItem> dbSocketList;
            if (!dbStruct.TryGetValue(key, out dbSocketList))
                return null;
            DbOpsTrainKitItem result = null;
            foreach (var dbSocket in dbSocketList)
            {
                OpsSlotSocket slotSocket = objVal as OpsSlotSocket;
                if (slotSocket != null)
                {
                    if (!IsSuitableSlotSocketLink(dbSocket, slotSocket))
                        continue;
                    result = dbSocket;
                    break;
                }

                CaeFider fider = objVal as CaeFider;
                if (fider != null)
                {
                    result = dbSocket;
                    break;
                }

                Electrica.ElSwitchSection switchSection = objVal as Electrica.ElSwitchSection;
                if (switchSection != null)
                {
                    result = dbSocket;
                    break;
                }
                Electrica.CaeConsumerSection consSection = objVal as Electrica.CaeConsumerSection;
                if (consSection != null)
                {
                    result = dbSocket;
                    break;
                }
            }
            if (result != null)
                dbSocketList.Remove(result); //Чтобы один разьем не колдонуть 2 раза
            return result;
        }

        /// <summary>
        /// Подходит ли разьем из БД для разьема устройства
        /// </summary>
        /// <param name="kitItem"></param>
        /// <param name="device"></param>
        private bool IsSuitableSlotSocketLink(DbOpsTrainKitItem kitItem, OpsSlotSocket device)
        {
            // Link type and address type must both be equal, and each device type of the device
            // socket must match a distinct database device type by DbId.
            if (kitItem.DbSlotSocket.LinkType != device.Db.LinkType)
                return false;
            List<DbOpsDeviceType> srcSocketDevTypes = kitItem.DbSlotSocket.GetDeviceTypes();
            if (kitItem.DbSlotSocket.AddressType != device.AddressType)
                return false;
            List<DbOpsDeviceType> devDevTypes = device.Db.GetDeviceTypes();
            // Matched types are removed, so duplicates need duplicates. Example: device types {A,
            // A} against database types {A, B} match the first A and then fail on the second.
            foreach (DbOpsDeviceType devDevType in devDevTypes)
            {
                DbOpsDeviceType slotSocketDevType = null;
                foreach (DbOpsDeviceType srcDevType in srcSocketDevTypes)
                {
                    if (srcDevType.DbId == devDevType.DbId)
                        slotSocketDevType = srcDevType;
                }
                if (null == slotSocketDevType)
                    return false;
                srcSocketDevTypes.Remove(slotSocketDevType);
            }
            return true;
        }
    }
}
