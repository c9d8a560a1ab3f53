/*
 * Checks that within each building no two rooms share a name or a list number. Check groups the
 * accumulator's rooms by BuildingIndex. CheckBuilding then counts each room as a success or an
 * error, and adds one error entry per room for every repeated name or number.
 */
using System.Collections.Generic;
using Galmeria.Acad;
using Galmeria.CAE;
using Galmeria.SCS;

namespace Galmeria.WC
{
    /// <summary>
    /// контроль уникальности номера и помещения в рамках одного здания
    /// </summary>
    internal sealed class WcCheckRoomName : CaeBaseCheck
    {
        public WcCheckRoomName()
        {
            Text = "Уникальность обозначений и номеров помещений";
            _nameOfCheck = "Проверка уникальности обозначения и номера в списке помещений в здании";
        }

        protected override void Check()
        {
            // Nothing is checked or counted when the accumulator is not a WcDataAccumulator.
            WcDataAccumulator da = _DA as WcDataAccumulator;
            if (da == null)
                return;

            // получаем список зданий и помещений в них
            IDictionary<int, List<ScsRoomContour>> bRoomDict = CollectRooms(da);
            foreach (KeyValuePair<int, List<ScsRoomContour>> kv in bRoomDict)
            {
                CheckBuilding(kv.Key, kv.Value);
            }
        }

        /// <summary>
        /// проверим уникальность имён и номеров в списке помещений в рамках одного здания
        /// </summary>
        /// <param name="bIndex"></param>
        /// <param name="list"></param>
        private void CheckBuilding(int bIndex, List<ScsRoomContour> list)
        {
            // Names compare as exact strings and numbers as exact doubles, so rooms numbered 1 and
            // 1.0 collide while names differing only in case do not.
            Dictionary<string, List<ScsRoomContour>> name_rooms = new Dictionary<string, List<ScsRoomContour>>();
            Dictionary<double, List<ScsRoomContour>> num_rooms = new Dictionary<double, List<ScsRoomContour>>();

            bool isSucc;
            List<ScsRoomContour> curList;
            foreach (ScsRoomContour r in list)
            {
                // A room counts as an error when its name or number was already seen, so the first
                // room of each group still counts as a success. Example: rooms (A, 1), (A, 2), (B,
                // 1) give one success and two errors. They still produce four error entries below,
                // two for name A and two for number 1.
                isSucc = true;

                curList = null;
                if (name_rooms.TryGetValue(r.RoomName, out curList))
                {
                    curList.Add(r);
                    isSucc = false;
                }
                else
                {
                    curList = new List<ScsRoomContour>();
                    curList.Add(r);
                    name_rooms.Add(r.RoomName, curList);
                }

                if (num_rooms.TryGetValue(r.RoomIndexDPrp, out curList))
                {
                    curList.Add(r);
                    isSucc = false;
                }
                else
                {
                    curList = new List<ScsRoomContour>();
                    curList.Add(r);
                    num_rooms.Add(r.RoomIndexDPrp, curList);
                }

                if (isSucc)
                    CountSuccObject++;
                else
                    CountErrorObject++;
            }

            // сообщение об ошибке в наименовании
            string message;
            CaeCheckErrorObj errorObj;
            foreach (KeyValuePair<string, List<ScsRoomContour>> kv in name_rooms)
            {
                // Every room in a repeated group gets its own error entry, the first one included,
                // each with the same message.
                if(kv.Value.Count > 1)
                {
                    // The message names the building by its index.
                    message = string.Format("Здание '{0}' уже содержит помещение с именем '{1}'", bIndex, kv.Key);
                    foreach (ScsRoomContour rc in kv.Value)
                    {
                        errorObj = new CaeCheckErrorObj(message);
                        errorObj.AddErrorObj(rc);

                        ErrorList.Add(errorObj);
                    }
                }
            } 

            // сообщение об ошибке в номере
            foreach (KeyValuePair<double, List<ScsRoomContour>> kv in num_rooms)
            {
                // Same reporting for repeated numbers; a room repeating both name and number gets
                // two entries.
                if (kv.Value.Count > 1)
                {
                    message = string.Format("Здание '{0}' уже содержит помещение с номером в списке '{1}'", bIndex, kv.Key);
                    foreach (ScsRoomContour rc in kv.Value)
                    {
                        errorObj = new CaeCheckErrorObj(message);
                        errorObj.AddErrorObj(rc);

                        ErrorList.Add(errorObj);
                    }
                }
            }
        }

        /// <summary>
        /// вернём словарь [index_building - список_помещений_в_этом_здании]
        /// </summary>
        /// <param name="da"></param>
        /// <returns></returns>
        private IDictionary<int, List<ScsRoomContour>> CollectRooms(WcDataAccumulator da)
        {
            IDictionary<int, List<ScsRoomContour>> b_rooms = new Dictionary<int, List<ScsRoomContour>> ();

            List<ScsRoomContour> list;
            foreach (ScsRoomContour r in da.RoomList)
            {
                // Rooms keep their RoomList order inside each building's list.
                if (!b_rooms.ContainsKey(r.BuildingIndex))
                {
                    b_rooms.Add(r.BuildingIndex, new List<ScsRoomContour>());
                }
                list = b_rooms[r.BuildingIndex];

                list.Add(r);
            }

            return b_rooms;
        }
    }
}
