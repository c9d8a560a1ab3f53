/*
 * Builds a room check group that holds four child checks and supplies a WcNetDataAccumulator, and
 * defines the floor membership check. That check takes a copy of the room list, removes every room
 * found in any floor's AreaObjects, and reports each remaining room as one error.
 */
using Galmeria.CAE;
using Galmeria.SCS;

namespace Galmeria.WC
{
    /// <summary> Группа проверки помещений</summary>
    public sealed class WcRoomCheck : CaeBaseCheck
    {
        /// <summary> конструктор</summary>
        public WcRoomCheck()
        {
            Text = "Проверки помещений";
            _nameOfCheck = "Проверки помещений";

            AddChildCheck(new WcCheckEquipmentConnectedToRoom());
            AddChildCheck(new WcCheckRoomAndLevelNumbers());
            AddChildCheck(new WcCheckRoomConnectedToFloor());
            AddChildCheck(new WcCheckRoomName());
        }

        public override CaeDataAccumulator CreateDataAccumalator()
        {
            return new WcNetDataAccumulator();
        }
    }

    /// <summary> Проверка принадлежности помещения к этажу</summary>
    class WcCheckRoomConnectedToFloor : CaeBaseCheck
    {
        /// <summary> конструктор</summary>
        public WcCheckRoomConnectedToFloor()
        {
            Text = "Принадлежность помещений к этажам";
            _nameOfCheck = "Проверка принадлежности помещений к этажам";
        }

        protected override void Check()
        {
            // Stops without counting anything when the accumulator is not a WcDataAccumulator.
            var DA = _DA as WcDataAccumulator;
            if (DA == null)
            {
                return;
            }

            // Works on a copy, so removals leave DA.RoomList intact for the counts below.
            var remainingRooms = new System.Collections.Generic.List<ScsRoomContour>(DA.RoomList.ToArray());
            foreach (var floor in DA.FloorList)
            {
                var areaContour = (floor as Galmeria.Acad.IAreaContour);
                foreach (var obj in areaContour.AreaObjects)
                {
                    var room = obj as ScsRoomContour;
                    if (room != null)
                    {
                        // Removing a room that was already removed does nothing, so a room listed
                        // on two floors is counted once.
                        remainingRooms.Remove(room);
                    }
                }
            }
            if (remainingRooms.Count == 0)
            {
                CountSuccObject = DA.RoomList.Count;
                return;
            }
            // Example: 10 rooms with 3 outside every floor give 7 successes and 3 errors.
            CountSuccObject = DA.RoomList.Count - remainingRooms.Count;

            foreach (var item in remainingRooms)
            {
                string nameOfError = string.Format("Помещение '{0}' находиться за пределами этажа", item.RoomName);
                var errorObj = new CaeCheckErrorObj(nameOfError);
                errorObj.AddErrorObj(item);
                ErrorList.Add(errorObj);

                // Adds to whatever value CountErrorObject already holds.
                ++CountErrorObject;
            }
        }
    }
}
