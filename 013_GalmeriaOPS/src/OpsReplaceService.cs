/*
 * Replaces the connection structure of a set of devices with one database object the user picks.
 * One changer is built for each device that has a database reference. The user's choice is limited
 * by a predicate that accepts an object only if every changer finds it suitable. The chosen object
 * is then applied only to changers of the first changer's database type.
 */
using Galmeria.Acad;
using Galmeria.Data;
using Galmeria.ModuleBase;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Galmeria.OPS
{
    /// <summary>
    /// Сервис заменяет в обьектах оборудования кросстаблицы подключения на введеннык
    /// </summary>
    public class OpsReplaceService : CwComponent
    {
        /// <summary>
        /// Обновить состав ожборудования ОПС
        /// </summary>
        public void UpdateOpsDevice(List<object> devices)
        {
            List<OpsReplaceChanger> replaceChangers = new List<OpsReplaceChanger>();
            try
            {
                //Собираем список менеджеров
                BuildChangerList(devices, replaceChangers);
                // Nothing is shown to the user when no device has a database reference.
                if (replaceChangers.Count <= 0) return;
                //Тип обьекта БД, из базы которого будем брать данные
                Type dbObjType = replaceChangers[0].DbObjectType;
                UserSelectPredicate predicate = (obj) =>
                    {
                        foreach (OpsReplaceChanger replaceChanger in replaceChangers)
                        {
                            if (!replaceChanger.IsDeviceSuitable(obj))
                                return false;
                        }
                        return true;
                    };
                // The selection is made from the first changer's database type, and a null result,
                // such as a cancelled selection, ends the update.
                object dbObj = ToolwareModule.DatabaseProxy.SelectDbObject(replaceChangers[0].DbObjectType, predicate, -1);
                if (dbObj == null) return;
                foreach (OpsReplaceChanger replaceChanger in replaceChangers)
                {
                    // Changers whose devices reference another database type are skipped.
                    if (dbObjType != replaceChanger.DbObjectType)
                        continue;
                    replaceChanger.UpdateDevice(dbObj);
                }
            }
            finally
            {
                replaceChangers.Clear();
            }
        }

        /// <summary>
        /// Заполнить список хэлперов типами БД
        /// </summary>
        private void BuildChangerList(List<Object> devices, List<OpsReplaceChanger> replaceChangers)
        {
            // Every element of devices must be an AcadObject, since the foreach cast throws
            // otherwise. Devices without a DbRef get no changer.
            foreach (AcadObject obj in devices)
            {
                OpsReplaceChanger replaceChanger = null;
                if (obj.DbRef != null)
                {
                    replaceChanger = new OpsReplaceChanger(obj.DbRef.GetType(), obj);
                    replaceChangers.Add(replaceChanger);
                }
            }
        }
    }
}
