/*
 * Orders the blocks and cables inside room contours. SelectOrderByUser numbers the objects the
 * user picks with RoomIndex from 1 in pick order, saves them and then asks each distinct owning
 * contour to sort its slaves. SortRoomObjects rebuilds a list in place, with indexed objects first
 * in comparer order, followed by unindexed or non-slave objects in their original order.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using static Galmeria.Acad.ToolwareModule;
using Galmeria.Acad;
using Galmeria.ModuleBase;

namespace Galmeria.SCS {
    /// <summary>
    /// Упорядочивает объекты в пределах путевок по порядку записи
    /// </summary>
    public class ScsRoomObjectOrderService:CwComponent {
        #region Действия

        /// <summary>
        /// Задает порядок отрисовки блоков и кабелей в путевке после запроса у пользователя
        /// </summary>
        public void SelectOrderByUser() {

            // Old highlighting is cleared before the selection prompt.
            AcadServices.HighlightService.unhightlightAll();
            GlobalId[] selectionObjects = AcadServices.Selection.selectWoSet("\nУкажите последовательность объектов");
            var net = AcadNet.NewNet();

            List<ScsRoomContour> routes = new List<ScsRoomContour>();

            // The index advances only for objects that are room slaves, so other picks leave no
            // gaps: picks A (slave), B (not), C (slave) get 1 and 2.
            int index = 1;
            foreach (GlobalId gid in selectionObjects) {
                var objForSetOrder = net.OpenObject(gid) as AcadNode;

                if (objForSetOrder != null && objForSetOrder is IRoomSlave) {
                    (objForSetOrder as IRoomSlave).RoomIndex = index;
                    objForSetOrder.SaveMe();

                    var route = objForSetOrder.Master as ScsRoomContour;
                    //Обходимая путевка
                    if (route != null && !routes.Contains(route))
                        routes.Add(route);
                    index++;
                }
            }

            // Sorting runs after all indexes are saved, so each contour sees the final numbering.
            foreach (var route in routes)
                route.SortRoomSlaves();
        }

        /// <summary>
        /// Сортирует объекты по результату записи
        /// </summary>
        /// <param name="roomObjects">Список присоединенный к мастеру объекты</param>
        internal void SortRoomObjects<T>(List<T> roomObjects) {
            List<T> notOrderedObjects = new List<T>();

            List<T> orderedObjects = new List<T>();

            //сформировать два списка
            foreach (var roomObj in roomObjects) {
                var obj = roomObj as IRoomSlave;

                if (obj == null) {
                    notOrderedObjects.Add(roomObj);
                } else {
                    // A zero or negative index is treated as unordered.
                    if (obj.RoomIndex <= 0) {
                        notOrderedObjects.Add(roomObj);
                    } else
                        orderedObjects.Add(roomObj);
                }
            }

            orderedObjects.Sort(new ScsRoomObjectOrderSort<T>());

            // The caller's list is cleared and refilled rather than replaced, so any reference to
            // it sees the new order.
            roomObjects.Clear();
            roomObjects.AddRange(orderedObjects);
            roomObjects.AddRange(notOrderedObjects);
        }

        #endregion

    }
}
