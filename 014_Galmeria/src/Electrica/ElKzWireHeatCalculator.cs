/*
 * Computes the temperature each threaded cable reaches at the end of a short circuit and stores it
 * in the cable's Qk. For each feeder with a group network, CalcFiderGroupNet walks every cable in
 * the group's cable table and picks the segment with the largest calculated current. It derives a
 * starting temperature from that current, takes the protection trip time for the segment's maximum
 * fault current and applies an exponential heating formula. The feeder's connection net is rebuilt
 * only after all its cables are done.
 */
using System;
using System.Collections.Generic;
using Galmeria.Acad;
using Galmeria.CAE;
using Galmeria.ModuleBase;
using Galmeria.Platform;
using Galmeria.SCS;

namespace Galmeria.Electrica
{
    //// ------- Нагрев ЛЭП от тока КЗ ---------------
    public class ElKzWireHeatCalculator : CwComponent
    {
        public void CalculateKzWireHeat(AcadNet net, IEnumerable<CaeFider> fiders)
        {
            foreach (CaeFider fider in fiders)
            {
                // Feeders with no group network are skipped entirely and their connection net is
                // not rebuilt.
                if (fider.FiderGroupNet != null)
                {
                    CalcFiderGroupNet(fider.FiderGroupNet);
                    fider.OnRebuildConnNet();
                }
            }
        }

        private void CalcFiderGroupNet(ElGroupNet elGroupNet)
        {
            // The phase count chooses between the single-phase and three-phase maximum fault
            // currents, both here and in GetMaxSegment.
            bool isOnePhase = elGroupNet.Group.PhaseCount == PhaseCountEnum.ONE;

            foreach (ElCableSummary csCalcData in elGroupNet.CableTable.CabelSummaryList)
            {
                foreach (ElThreadedCable cable in csCalcData.CableList)
                {
                    ElWire wireCable = cable.WireCable;
                    // A positive LongLoadCurrent is required because it is the divisor in the
                    // temperature formula below.
                    if (wireCable == null || wireCable.LongLoadCurrent <= 0)
                    {
                        continue;
                    }

                    ElGroupCable maxSegment = GetMaxSegment(cable, isOnePhase);
                    if (maxSegment == null)
                    {
                        continue;
                    }

                    // An insulation limit of zero or less falls back to 70.
                    double tSokrN = wireCable.WireMarkSafe.IsolationMaterialSafe.Tlong;
                    if (tSokrN <= 0)
                    {
                        tSokrN = 70;
                    }

                    // Example: tSokrN 70, Icalc 50 and LongLoadCurrent 100 give a ratio of 0.5,
                    // squared 0.25, so tKrit = 25 + 45 * 0.25 = 36.25.
                    double tKrit = 25+ (tSokrN - 25)*Math.Pow(maxSegment.Icalc/wireCable.LongLoadCurrent, 2);

                    double iKz = 0;
                    if (isOnePhase)
                    {
                        iKz = maxSegment.CalcData.Ikz_max_1.Ikz;
                    }
                    else
                    {
                        iKz = maxSegment.CalcData.Ikz_max_3.Ikz;
                    }

                    double t = elGroupNet.Group.GetTimeOff(iKz);

                    // A trip time of zero or less becomes 0.01, so the I²t term below cannot
                    // vanish for a nonzero fault current.
                    if (t <= 0)
                    {
                        t = 0.01;
                    }

                    double tKzQ = Math.Pow(iKz, 2)*t;

                    // b grows with I²t and shrinks with the square of the cross-section, so
                    // doubling the cross-section cuts b to a quarter.
                    double b = wireCable.WireMarkSafe.MaterialSafe.Bconst*tKzQ/Math.Pow(wireCable.SectionalAreaL, 2);

                    // With b = 0 the exponentials equal 1 and Qk reduces to tKrit, so with no
                    // fault current the result is just the starting temperature.
                    double qkgr = tKrit*Math.Pow(Math.E, b) + 228*(Math.Pow(Math.E, b) - 1);
                    cable.Qk = qkgr;
                }
            }
        }

        /// <summary>
        /// Returns the segment with the largest Icalc, with ties broken by the larger maximum fault
        /// current. Example: segments (Icalc 10, Ikz 500), (10, 800) and (8, 900) pick the second.
        /// No segments, or only negative currents, give null.
        /// </summary>
        private ElGroupCable GetMaxSegment(ElThreadedCable cable, bool isOnePhase)
        {
            double v = 0, fTk = 0;
            ElGroupCable fResult = null;
            foreach (ElGroupCable cableElGroupCable in cable.Segments)
            {
                double tk_total = 0;
                if (isOnePhase)
                {
                    tk_total = cableElGroupCable.CalcData.Ikz_max_1.Ikz;
                }
                else
                {
                    tk_total = cableElGroupCable.CalcData.Ikz_max_3.Ikz;
                }

                // Because v starts at 0, a segment with Icalc exactly 0 is chosen here only when
                // its fault current is positive.
                if (cableElGroupCable.Icalc == v)
                {
                    if (fTk < tk_total)
                    {
                        v = cableElGroupCable.Icalc;
                        fResult = cableElGroupCable;
                        fTk = tk_total;
                    }
                }
                else if (cableElGroupCable.Icalc > v)
                {
                    v = cableElGroupCable.Icalc;
                    fResult = cableElGroupCable;
                    fTk = tk_total;
                }
            }
            return fResult;
        }
    }
}
