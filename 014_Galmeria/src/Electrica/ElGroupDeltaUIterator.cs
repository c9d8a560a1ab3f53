using System;
using Galmeria.CAE;
using Galmeria.Et;

namespace Galmeria.Electrica
{
    /// <summary>
    /// Итератор потерь напряжения по групповой сети: на пути вниз каждый узел получает потерю от
    /// источника до себя (dUup = потеря у питающего узла + потеря своего участка dUthis, у кабеля
    /// она считается здесь), на
    /// обратном пути - наибольшую потерю до дальнего потребителя (dUdown).
    /// Вводной фидер другого щита в сети продолжает расчёт по этому щиту.
    /// </summary>
    public class ElGroupDeltaUIterator : ElGroupIterator
    {
        private readonly double _dUup;

        /// <param name="dUup">Потеря напряжения до корня сети (у питающего фидера)</param>
        public ElGroupDeltaUIterator(double dUup)
        {
            _dUup = dUup;
        }

        protected override void DoBefor(ElGroupNetItem thisItem, ElGroupNetItem prevItem)
        {
            // Потеря участка кабеля - по току и сопротивлениям, которые ему дал расчет мощностей.
            ElGroupCable cable = thisItem as ElGroupCable;
            if (cable != null && cable.WireCable != null)
                cable.CalcThisDeltaU();
            double upper = prevItem == null ? _dUup : prevItem.dUup;
            thisItem.dUup = upper + thisItem.dUthis;
            thisItem.dUdown = thisItem.dUup;

            CaeFider fider = thisItem.ItemObject as CaeFider;
            if (fider != null && fider.FiderType == FiderTypeEnum.INPUT_FIDER)
            {
                fider.dUup = thisItem.dUup;
                ElShellDeltaUIterator iterator = new ElShellDeltaUIterator();
                iterator.DoPass(fider, null);
                thisItem.dUdown = Math.Max(thisItem.dUdown, fider.dUDown);
            }
        }

        protected override void DoAfter(ElGroupNetItem thisItem, ElGroupNetItem prevItem)
        {
            foreach (EtConnNetItem child in thisItem.Children)
            {
                ElGroupNetItem item = child as ElGroupNetItem;
                if (item != null && item.dUdown > thisItem.dUdown)
                    thisItem.dUdown = item.dUdown;
            }
        }
    }
}
