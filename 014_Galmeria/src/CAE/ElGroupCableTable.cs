/*
 * Builds a summary table of a group's power cables by walking its connection tree depth first.
 * BuildTable clears the rows and stores the group id, then BuildNextNode recurses. It passes each
 * child the branch id its cable is filed under, plus any user cable carried over from the parent
 * cable. AddCabel appends each cable to its branch's row. FillCabelCurrents and GetWireInfoList
 * then read the rows built this way.
 */
using System;
using System.Collections.Generic;
using Galmeria.Acad;
using Galmeria.Et;
using Galmeria.SCS;
using Galmeria.Studio;

namespace Galmeria.CAE
{
    public class ElGroupCableTable
    {
        private List<ElCableSummary> _cabelSummaryList = new List<ElCableSummary>();
        private GlobalId _groupId;

        public void BuildTable(EtConnNetItem group, GlobalId groupId)
        {
            _cabelSummaryList.Clear();
            this._groupId = groupId;
            BuildNextNode(group, new GlobalId(), null);
        }
        /// <summary>
        /// рекурсивный обход узлов группы с добавлением кабелей в таблицу
        /// </summary>
        /// <param name="curItem"></param>
        /// <param name="prevCabelId"></param>
        private void BuildNextNode(EtConnNetItem curItem, GlobalId prevCabelId, ScsCustomUserCable prevUserCable)
        {
            // A cable supply device flagged IsTrainMaster starts a separate branch for each cable
            // directly below it; every other node hands its own branch id to its children
            // unchanged.
            bool isTrainMaster = false;

            if (curItem is ElGroupDevice && (curItem.ItemObject as ICableSupplyObject)?.IsTrainMaster == true)
                    isTrainMaster = true;
            
            
            bool prevCabel_wasnt_fount = false;
            if (curItem is ElGroupCable)
            {
                var cabel = curItem as ElGroupCable;
                // The user cable is passed on only when this cable continues into exactly one
                // further cable; with several children or a non-cable child, the children start
                // without one.
                if (curItem.Children.Count == 1 && curItem.Children[0] is ElGroupCable)
                {
                    prevCabel_wasnt_fount = true;
                }
                // Only the first cable of a run, whose parent is not a cable, looks up its user
                // cable on the trace segment; later cables in the run reuse the one passed down.
                if (!(curItem.Parent is ElGroupCable))  // вычисляем вновь, если кабель начинается от щита
                {
                    var trace = cabel.TraceSegment.RealTrace as IScsWireTraceSegment;
                    if(trace!=null)
                        prevUserCable = trace.GetUserCable(ApplicationTypeEnum.Electrica, CableTypeEnum.POWER,  _groupId, prevCabelId);
                }
                AddCabel(curItem as ElGroupCable, prevCabelId, prevUserCable);
            }
            if (prevCabel_wasnt_fount == false) prevUserCable = null;




            foreach (EtConnNetItem item in curItem.Children)
            {
                var cableId = prevCabelId;
                // Example: under a train master with cable children whose ids are A and B, A's
                // subtree is filed under A and B's under B, not under the inherited id.
                if (isTrainMaster)
                {
                    var cab = item as ElGroupCable;
                    if (cab != null)
                    {
                        cableId = cab.Cabel.CabelId;
                    }
                }

                BuildNextNode(item, cableId, prevUserCable);
            }
        }
        /// <summary>
        /// Добавление кабеля в таблицу итогов
        /// </summary>
        /// <param name="cabel"></param>
        /// <param name="prevCabelId"></param>
        private void AddCabel(ElGroupCable cabel, GlobalId prevCabelId, ScsCustomUserCable userCable)
        {
            ElCableSummary cabSummary;
            // Without a branch id the cable gets a row keyed by its own CabelId; otherwise it
            // joins the row of the branch it belongs to.
            if (prevCabelId.IsNull)
            {
                cabSummary = GetCabelSummary(cabel.Cabel.CabelId);
            }
            else
            {
                cabSummary = GetCabelSummary(prevCabelId);
            }
            // The user cable's SegId is recorded with the cable, and whether a user cable exists
            // decides between MANUAL and AUTO selection; without one a new GlobalId is recorded.
            if (userCable != null)
            {
                cabSummary.AppendCable(cabel, userCable.SegId);
            }
            else
            {
                cabSummary.AppendCable(cabel, new GlobalId());
            }
            if (userCable != null)
                cabel.SetSelectionType(CableSelectionType.MANUAL);
            else
                cabel.SetSelectionType(CableSelectionType.AUTO);
        }

        /// <summary>
        /// Получение ветки кабелей в таблице
        /// </summary>
        /// <param name="cabelId"></param>
        /// <returns></returns>
        public ElCableSummary GetCabelSummary(GlobalId cabelId)
        {
            // Linear search by CableId; a missing id creates and stores an empty row, so this
            // lookup also adds rows.
            foreach (ElCableSummary s in _cabelSummaryList)
            {
                if (s.CableId == cabelId)
                    return s;
            }
            ElCableSummary cabSummary = new ElCableSummary();
            cabSummary.CableId = cabelId;
            _cabelSummaryList.Add(cabSummary);

            return cabSummary;
        }

        public void FillCabelCurrents()
        {
            foreach (ElCableSummary s in _cabelSummaryList)
            {
                // Each threaded cable takes the largest Icalc over its segments, starting from 0,
                // so negative values leave it at 0. Cables ending at 0 then take the row's largest
                // current, e.g. 5, 0 and 12 become 5, 12 and 12.
                double maxIcalc = 0;
                List<ElThreadedCable> zeroCabelList = new List<ElThreadedCable>();
                foreach (ElThreadedCable tc in s.CableList)
                {
                    tc.CalcCurrent = 0;
                    foreach (ElGroupCable gc in tc.Segments)
                    {
                        if (tc.CalcCurrent < gc.Icalc)
                            tc.CalcCurrent = gc.Icalc;
                    }
                    if (maxIcalc < tc.CalcCurrent)
                        maxIcalc = tc.CalcCurrent;
                    if (tc.CalcCurrent == 0)
                        zeroCabelList.Add(tc);
                }
                foreach (ElThreadedCable tc in zeroCabelList)
                {
                    tc.CalcCurrent = maxIcalc;
                }
            }
        }

        public List<ElCableSummary> CabelSummaryList
        {
            get { return _cabelSummaryList; }
        }

        /// <summary>
        /// Фактическая выборка кабеля
        /// </summary>
        /// <returns></returns>
        public List<ElGroupWireInfo> GetWireInfoList()
        {
            // Keyed by WireCable.DbId, so threaded cables sharing a wire type add their
            // CableLength into one entry, e.g. 10 and 25 give 35; cables without a WireCable are
            // skipped.
            Dictionary<int, ElGroupWireInfo> wireList = new Dictionary<int, ElGroupWireInfo>();

            foreach (ElCableSummary s in CabelSummaryList)
            {
                foreach (ElThreadedCable tc in s.CableList)
                {
                    if (tc.WireCable != null)
                    {
                        ElGroupWireInfo wi = null;
                        if (!wireList.TryGetValue(tc.WireCable.DbId, out wi))
                        {
                            wi = new ElGroupWireInfo();
                            wi.Wire = tc.WireCable;
                            wireList.Add(tc.WireCable.DbId, wi);
                        }
                        wi.Length += tc.CableLength;
                    }
                }
            }
            List<ElGroupWireInfo> destList = new List<ElGroupWireInfo>();
            foreach (ElGroupWireInfo wi in wireList.Values)
            {
                destList.Add(wi);
            }
            destList.Sort();
            return destList;
        }
    }
}
