/*
 * Validation check that compares each room's floor and building numbers with those of the floor
 * contour that contains it. For each floor in the accumulator's FloorList, every area object that
 * is a ScsRoomContour is checked. Each mismatch adds its own error entry naming the room, and each
 * checked room adds one to either the error or the success counter.
 */
using Galmeria.Acad;
using Galmeria.CAE;
using Galmeria.SCS;
using Galmeria.WC;

namespace Galmeria.WC
{
    /// <summary>
    /// Проверка соответствия номеров этажей и номеров зданий
    /// </summary>
    internal sealed class WcCheckRoomAndLevelNumbers : CaeBaseCheck
    {
        public WcCheckRoomAndLevelNumbers()
            : base()
        {
            // Text is the display name; _nameOfCheck is the longer check name.
            Text = "Соответствие номеров этажей и зданий";
            _nameOfCheck = "Проверка соответствия номеров этажей и зданий";
        }

        protected override void Check()
        {
            // If the accumulator is not a WcDataAccumulator, the check returns with no errors and
            // no counts.
            WcDataAccumulator wcDA = _DA as WcDataAccumulator;
            if (wcDA == null)
                return;

            //Для всех помещений из воркспейса проверяем номер здания и этажа
            foreach (ScsFloorContour fr in wcDA.FloorList)
            {
                foreach (IAreaObject aro in ((IAreaContour)fr).AreaObjects)
                {
                    // Area objects that are not rooms are skipped and not counted.
                    ScsRoomContour room = aro as ScsRoomContour;
                    if (room != null)
                    {
                        // A room with both mismatches gets two error entries but is counted once
                        // in CountErrorObject.
                        bool hasError = false;
                        if (room.RoomFloor != fr.RoomFloor)
                        {
                            string msgError = string.Format("В помещение '{0}' указан не верный номер этажа", room.TitleName);
                            CaeCheckErrorObj errorObj = new CaeCheckErrorObj(msgError);
                            errorObj.AddErrorObj(room);
                            ErrorList.Add(errorObj);
                            hasError = true;
                        }

                        if (room.BuildingIndex != fr.BuildingIndex)
                        {
                            string msgError = string.Format("В помещение '{0}' указан не верный номер здания", room.TitleName);
                            CaeCheckErrorObj errorObj = new CaeCheckErrorObj(msgError);
                            errorObj.AddErrorObj(room);
                            ErrorList.Add(errorObj);
                            hasError = true;
                        }

                        // A room counts as a success only if both its floor and building numbers
                        // match the containing floor.
                        if (hasError)
                            CountErrorObject++;
                        else
                            CountSuccObject++;
                    }
                }
            }
        }
    }
}
