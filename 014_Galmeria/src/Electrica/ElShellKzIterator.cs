/*
 * Computes short-circuit data across the shell feeders. Going down from an input feeder, each
 * feeder passes the resistance up to itself to the feeders it supplies. An output feeder passes
 * that resistance to the root of its group network, and ElGroupKzIterator then runs over that
 * network.
 */
using Galmeria.CAE;

namespace Galmeria.Electrica
{
    /// <summary>
    /// Итератор расчёта токов КЗ по фидерам щитов: питаемые фидеры получают сопротивление до
    /// питающего фидера, групповая сеть отходящего фидера считается ElGroupKzIterator от этого
    /// сопротивления.
    /// </summary>
    public class ElShellKzIterator : ElShellIterator
    {
        private readonly ElKzParameters _parameters;

        public ElShellKzIterator(ElKzParameters parameters)
        {
            _parameters = parameters;
        }

        protected override void DoBefor(CaeFider thisItem, CaeFider prevItem)
        {
            // ElShellIterator.DoPass reads SupplyFidersCashe right after DoBefor returns to choose
            // the feeders to visit next, so it must be filled here.
            thisItem.SupplyFidersCashe = thisItem.GetShellSupplyFiders(false);
            foreach (CaeFider item in thisItem.SupplyFidersCashe)
            {
                // The supplied feeders are visited after this call, so they already hold the
                // resistance up to this feeder when their own DoBefor runs.
                item.KzResistUp.SetResistanceFrom(thisItem.KzResistUp);
            }
            if (thisItem.FiderType == FiderTypeEnum.OUTPUT_FIDER && thisItem.FiderGroupNet != null)
            {
                ElGroupNetItem root = thisItem.FiderGroupNet.RootItem as ElGroupNetItem;
                if (root != null)
                {
                    root.CalcData.SetResistanceFrom(thisItem.KzResistUp);
                    // The lower-voltage settings are read through the feeder's IElSupplyObject
                    // view and passed to the group iterator along with the shared parameters.
                    IElSupplyObject supply = thisItem;
                    ElGroupKzIterator iterator = new ElGroupKzIterator(_parameters);
                    iterator.UseLowerU = supply.UseLowerU;
                    iterator.LowerU1F = supply.LowerU1F;
                    iterator.LowerU3F = supply.LowerU3F;
                    iterator.DoPass(root, null);
                }
            }
        }

        protected override void DoAfter(CaeFider thisItem, CaeFider prevItem)
        {
        }
    }
}
