/*
 * Computes and stores voltage-drop values for each feeder as the shell tree is walked. DoBefor
 * clears the leakage currents, caches the supply feeders, hands them this feeder's upstream drop
 * and zeroes their downstream drop; an output feeder with a group network gets its own downstream
 * drop from a group iterator. DoAfter raises the feeder's downstream drop to the largest one among
 * its cached supply feeders and writes both drops into the calculation result. DoAfter reads the
 * cache that DoBefor fills, so DoBefor must run first for the same feeder.
 */
using System.Windows;
using Galmeria.CAE;
using Galmeria.Platform;
using Galmeria.SCS;

namespace Galmeria.Electrica
{
    /// <summary>
    /// Итератор, который сохраняет результаты расчетов,
    /// используемых при определении потерь напряжения
    /// </summary>
    public class ElShellDeltaUIterator : ElShellIterator
    {
        protected override void DoBefor(CaeFider thisItem, CaeFider prevItem)
        {
            thisItem.CalcResult.LeakIa = 0;
            thisItem.CalcResult.LeakIb = 0;
            thisItem.CalcResult.LeakIc = 0;
            // The cached list is reused in DoAfter, so the same supply feeders are compared there.
            thisItem.SupplyFidersCashe = thisItem.GetShellSupplyFiders(false);
            thisItem.dUDown = 0;
            foreach (CaeFider item in thisItem.SupplyFidersCashe)
            {
                // Each supply feeder inherits this feeder's upstream drop, and its downstream drop
                // starts at zero for the comparison in DoAfter.
                item.dUup = thisItem.dUup;
                item.dUDown = 0;
            }
            if (thisItem.FiderType == FiderTypeEnum.OUTPUT_FIDER && thisItem.FiderGroupNet != null)
            {
                ElGroupNetItem groupnetitem = thisItem.FiderGroupNet.RootItem as ElGroupNetItem;
                if (groupnetitem != null)
                {
                    // The group iterator is seeded with this feeder's upstream drop, and the
                    // resulting downstream drop is read back from the root item.
                    ElGroupDeltaUIterator itr = new ElGroupDeltaUIterator(thisItem.dUup);
                    groupnetitem.dUup = thisItem.dUup;
                    itr.DoPass(groupnetitem, null);
                    thisItem.dUDown = groupnetitem.dUdown;
                }

            }
        }

        protected override void DoAfter(CaeFider thisItem, CaeFider prevItem)
        {
            CaeFider masterfider = null;
            foreach (CaeFider fd in thisItem.SupplyFidersCashe)
            {
                if (masterfider == null)
                {
                    masterfider = fd;
                    continue;
                }

                // A strict comparison keeps the first feeder on ties; for downstream drops 1.2,
                // 3.5 and 2.0 the master is the 3.5 one.
                if (fd.dUDown > masterfider.dUDown)
                {
                    masterfider = fd;
                }
            }
            // The drop can only rise here, so with an own value of 2.8 and a master value of 3.5
            // the result is 3.5.
            if (masterfider != null && masterfider.dUDown > thisItem.dUDown)
            {
                thisItem.dUDown = masterfider.dUDown;
            }
            //Точка записи в результат расчетов таблиц потерь
            ScsPwCalcResult acs = thisItem.CalcResult;
            acs.UpperDeltaU = thisItem.dUup;
            acs.FiderDeltaU = thisItem.dUDown;
        }
    }
}
