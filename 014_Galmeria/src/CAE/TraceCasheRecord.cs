using System;
using System.Collections.Generic;
using System.Linq;

namespace Galmeria.CAE
{
    /// <summary>
    /// Для кеширования трасс. Тоже что TraceSequence но только по кабелям трассы
    /// </summary>
    public class TraceCasheRecord
    {
        /// <summary>
        /// Список кабелей на трассе
        /// </summary>
        private List<SCS.ScsSegmentCable> _cables;
        /// <summary>
        /// Сегменты с которыми проникаем в трассу получается!!!
        /// </summary>
        private List<SCS.ScsTraceSegment> _segments = new List<SCS.ScsTraceSegment>();

        /// <summary>
        /// Конструктор
        /// </summary>
        /// <param name="segment"></param>
        public TraceCasheRecord(SCS.ScsTraceSegment segment)
        {
            // Only electric power and control cables on this segment's own id are kept, so two
            // records built from segments can match even when other cables share the route.
            _cables = GetTraceSegmentCables(segment);
        }

        /// <summary>
        /// Конструктор по сыпку кабелей
        /// </summary>
        /// <param name="cables"></param>
        public TraceCasheRecord(List<SCS.ScsSegmentCable> cables)
        {
            // The list is kept as given, not copied, so later changes by the caller show up in
            // Equals.
            _cables = cables;
        }

        /// <summary>
        /// Метод получения списка кабелей по сегменту
        /// </summary>
        /// <param name="segment">Сегмент</param>
        /// <returns>Список кабелей в данном сегменте</returns>
        private List<SCS.ScsSegmentCable> GetTraceSegmentCables(SCS.ScsTraceSegment segment)
        {
            SCS.IScsWireTraceSegment wireTraceSegment = segment.RealTrace as SCS.IScsWireTraceSegment;
            //Если сегмент не кабельная трасса, вернемся
            if (wireTraceSegment == null)
            {
                // A segment whose real trace is not a wire trace gives an empty list, and two such
                // records compare equal.
                return new List<SCS.ScsSegmentCable>();
            }
            List<SCS.ScsSegmentCable> cables = new List<SCS.ScsSegmentCable>();
            //Если кабельная траса
            foreach (SCS.ScsSegmentCable sc in wireTraceSegment.RouteCables)
            {
                // RouteCables spans the whole route, so cables tied to other segment ids are
                // skipped.
                if (sc.SegId != segment.SegmentId) continue;

                //Ищем кабели по сегменту
                if (sc.AppType == Studio.ApplicationTypeEnum.Electrica &&
                sc.ConnectionType == SCS.CableTypeEnum.POWER)
                {
                    cables.Add(sc);
                }
                else
                    if (sc.AppType == Studio.ApplicationTypeEnum.Electrica &&
                    sc.ConnectionType == SCS.CableTypeEnum.CONTROL)
                {
                    cables.Add(sc);
                }
            }
            return cables;
        }

        /// <summary>
        /// Совпадает ли состав кабелей в записях
        /// </summary>
        /// <param name="obj">Сравниваемая запись</param>
        /// <returns></returns>
        public override bool Equals(object obj)
        {
            TraceCasheRecord record1 = obj as TraceCasheRecord;
            if (record1 == null)
                return false;

            // Equal counts plus every incoming cable finding a match in this list make the records
            // equal. Duplicates are not counted, so lists such as [A, A, B] and [A, B, B] compare
            // equal.
            if (_cables.Count != record1._cables.Count) return false;

            foreach (SCS.ScsSegmentCable cable in record1._cables)
            {
                if (GetCable(cable) == null)
                    return false;
            }

            return true;
        }

        /// <summary>
        /// Получить кабель по маркеру
        /// </summary>
        /// <param name="cable">Кабель с маркером</param>
        /// <returns></returns>
        private SCS.ScsSegmentCable GetCable(SCS.ScsSegmentCable cable)
        {
                foreach (SCS.ScsSegmentCable cab in _cables)
                {
                    // Cables are matched by these seven fields, never by reference, so copies of
                    // the same cable from different segments compare equal.
                    if (cab.AppType == cable.AppType
                        && cab.ConnectionType == cable.ConnectionType
                        && cab.CableType == cable.CableType
                        && cab.MasterId == cable.MasterId
                        && cab.OutId == cable.OutId
                        && cab.DbId == cable.DbId
                        && cab.CableCount == cable.CableCount
                        )
                        return cab;
                }
                return null;
            }

        /// <summary>
        /// Список сегментов в кеше
        /// </summary>
        public List<SCS.ScsTraceSegment> Segments
        {
            get
            {
                return _segments;
            }
        }

        public override int GetHashCode()
        {
            // The hash is the number of cables, which Equals requires to match, so records that
            // compare equal by content always hash the same.
            return _cables.Count;
        }
    }
}
