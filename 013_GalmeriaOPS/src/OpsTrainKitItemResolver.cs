using System;
using System.Collections.Generic;
using Galmeria.Acad;
using Galmeria.ModuleBase;
using Galmeria.OPS.DbObjects;
using Galmeria.SCS;
using Galmeria.Data;
using Galmeria.Studio.Tree;

namespace Galmeria.OPS
{
    /// <summary>
    /// Модуль для составления структуры кросстаблицы для устройства
    /// </summary>
    public class OpsTrainKitItemResolver : CwComponent, IOpsTrainKitItemResolver
    {
        /// <summary>
        /// Инициализация модуля
        /// </summary>
        /// <returns></returns>
        public override int initialize()
        {
            //Фабрика создания кросстаблиц
            DbContactTrainProvider.TrainResolver = this;
            // Registers this module as the connector layout builder for all providers before base
            // initialization.
            return base.initialize();
        }

        /// <summary>
        /// Добавить рельсу из базы
        /// </summary>
        /// <param name="eventArgs"></param>
        /// <param name="kit"></param>
        public void AddTrainClick(MenuItemClickEventArgs eventArgs, DbContactTrainProvider kit)
        {
            //Попросить выбрать пользователя разьем для сопряжения
            IDataObject dataObj = kit.DataSource.UserSelect(typeof(DbOpsLink), -1);
            // Nothing is added if the user cancels the choice.
            if (dataObj == null) return;
            AddTrain(dataObj.Object, kit);
            //Нумеруем разьемы
            RenumberLinks(kit);
        }

        /// <summary>
        /// Добавить колоссов
        /// </summary>
        /// <param name="obj"></param>
        /// <returns></returns>
        public DbKitItem AddTrain(object obj, DbContactTrainProvider kit)
        {
            DbOpsTrainKitItem kitItem = new DbOpsTrainKitItem();
            DbOpsLink dbSlotSocket = obj as DbOpsLink;
            // An object that is not a DbOpsLink still adds an empty item with no connector link.
            if (dbSlotSocket != null)
            {
                kitItem.TrainName = dbSlotSocket.DbName; //Имя колосса по умолчанию равняется имени интерфейса
                kitItem.DbSlotSocket = dbSlotSocket;
            }
            kit.Children.Add(kitItem);
            return kitItem;
        }

        /// <summary>
        /// Перенумеровать разьемы
        /// </summary>
        public void RenumberLinks(DbContactTrainProvider kit)
        {
            // Numbering restarts at 1 for each link type, for example BUS, POWER, BUS gives 1, 1,
            // 2.
            Dictionary<Enum, int> socketNumders = new Dictionary<Enum, int>();
            foreach (DbOpsTrainKitItem kitItem in kit.GetChildren<DbOpsTrainKitItem>())
            {
                // Every item needs a connector link here, or reading its link type throws.
                Enum socketType = kitItem.DbSlotSocket.LinkType;
                int dbNumber;
                if (!socketNumders.TryGetValue(socketType, out dbNumber))
                    socketNumders.Add(socketType, dbNumber = 1);
                kitItem.Number = dbNumber;
                socketNumders[socketType]++;
            }
        }
    }
}
