using System.Collections.Generic;
using Galmeria.CAE;

namespace Galmeria.Electrica
{
    /// <summary>
    /// Итератор по группе для учета влияния тока растекания
    /// </summary>
    public class ElGroupLeakIIterator : ElGroupIterator
    {
        /// <summary>
        /// Fiders that already have results; it is passed to each shell iterator and not read here.
        /// </summary>
        private List<CaeFider> _processedFiders = null;

        /// <summary>
        /// Итератор расчета токов растекания
        /// </summary>
        /// <param name="processedFiders">Список фидеров для расчета, тех что в списке, рассчитывать не надо</param>
        public ElGroupLeakIIterator(List<CaeFider> processedFiders)
        {
            _processedFiders = processedFiders;
        }

        protected override void DoBefor(ElGroupNetItem thisItem, ElGroupNetItem prevItem)
        {
            //Обработка исходного фидера
            CaeFider fider = thisItem.ItemObject as CaeFider;
            // Items that are not fiders are passed over in both directions.
            if (fider == null) return;
            //Вход обработки щита
            if (fider.FiderType == FiderTypeEnum.INPUT_FIDER)
            {
                //Начало расчета фидара
                //Выбор фидера для итерации
                ElShellLeakIIterator iterator = new ElShellLeakIIterator(_processedFiders);
                // Each input fider starts its own shell pass, so the board's outgoing fiders are
                // handled before the walk leaves it.
                iterator.DoPass(fider, null);
            }
            //Выход обработки фидера
        }

        protected override void DoAfter(ElGroupNetItem thisItem, ElGroupNetItem prevItem)
        {
            CaeFider fider = thisItem.ItemObject as CaeFider;
            if (fider == null) return;
            // Leak current is calculated after the children, so the results of fed objects already
            // exist when they are summed.
            if (fider.FiderType == FiderTypeEnum.OUTPUT_FIDER)
            {
                //Расчет тока растекания фидара
                CalculateLeakCurrent(fider);
            }
        }

        #region Рассчет токов растекания
        private void CalculateLeakCurrent(CaeFider thisItem)
        {
            double leakIa = 0, leakIb = 0, leakIc = 0;
            // The consumer part runs first and the wire part adds to the same totals; the results
            // are written only after both.
            CalculateLeakCurrentByConsumers(thisItem, ref leakIa, ref leakIb, ref leakIc);
            CalculateLeakCurrentByWires(thisItem, ref leakIa, ref leakIb, ref leakIc);
            var calcResult = thisItem.CalcResult;
            calcResult.LeakIa = leakIa;
            calcResult.LeakIb = leakIb;
            calcResult.LeakIc = leakIc;
        }

        /// <summary>
        /// Рассчет токов утечки по фазам для потребителей
        /// </summary>
        /// <param name="thisItem"></param>
        /// <param name="leakIa"></param>
        /// <param name="leakIb"></param>
        /// <param name="leakIc"></param>
        private void CalculateLeakCurrentByConsumers(CaeFider thisItem, ref double leakIa, ref double leakIb, ref double leakIc)
        {
            //Обработка потребителей
            IElSupplyObject fider = thisItem;
            List<IElSupplyObject> item = fider.GetSupplyCalcObjects(true);
            // В питаемых нет расчитаных элементов.
            // Тогда расчет от исходных потребителей.
            if (item.Count == 0)
            {
                // With no calculated fed objects, leak is taken as 0.4 of the fider's per-phase
                // load. Example: Sa = 10 gives 4 on phase A.
                leakIa += fider.CalcResult.Sa * 0.4;
                leakIb += fider.CalcResult.Sb * 0.4;
                leakIc += fider.CalcResult.Sc * 0.4;
            }
            else
            {
                // В питаемых есть рассчитаные элементы
                foreach (var itemElement in item)
                {
                    // Fed objects add their stored leak, and direct consumers then add 0.4 of
                    // their rated current on their phase.
                    leakIa += itemElement.CalcResult.LeakIa;
                    leakIb += itemElement.CalcResult.LeakIb;
                    leakIc += itemElement.CalcResult.LeakIc;
                }
                List<ConsumerData> tmpConsumerList = fider.GetConsumerData();
                foreach (ConsumerData consumer in tmpConsumerList)
                {
                    switch (consumer.Phase)
                    {
                        // A three-phase consumer loads each phase with its full 0.4·Inom; phases
                        // not listed add nothing.
                        case ElPhaseEnum.ABC:
                            leakIa += consumer.Inom * 0.4;
                            leakIb += consumer.Inom * 0.4;
                            leakIc += consumer.Inom * 0.4;
                            break;
                        case ElPhaseEnum.A:
                            leakIa += consumer.Inom * 0.4;
                            break;
                        case ElPhaseEnum.B:
                            leakIb += consumer.Inom * 0.4;
                            break;
                        case ElPhaseEnum.C:
                            leakIc += consumer.Inom * 0.4;
                            break;
                    }
                }
            }
        }

        /// <summary>
        /// Рассчет токов утечки по фазам для проводов сетки
        /// </summary>
        /// <param name="thisItem"></param>
        /// <param name="leakIa"></param>
        /// <param name="leakIb"></param>
        /// <param name="leakIc"></param>
        private void CalculateLeakCurrentByWires(CaeFider thisItem, ref double leakIa, ref double leakIb, ref double leakIc)
        {
            // A fider with no group network has no wires to add.
            if (thisItem.FiderGroupNet == null) return;
            double calcLeakCurrent;
            // перебор всех проводов сети группы
            foreach (ElCableSummary item in thisItem.FiderGroupNet.CableTable.CabelSummaryList)
            {
                foreach (ElThreadedCable cableItem in item.CableList)
                {
                    // Each cable adds 0.01 per unit of length to every phase core it carries.
                    // Example: 50 m with cores A and B adds 0.5 to both A and B.
                    calcLeakCurrent = cableItem.CableLength * 0.01;
                    //Проверяем жилы. Если есть, то суммируем ток утечки
                    if (cableItem.ThreadData.IsThread(SCS.ThreadLabel.A))
                    {
                        leakIa += calcLeakCurrent;
                    }
                    if (cableItem.ThreadData.IsThread(SCS.ThreadLabel.B))
                    {
                        leakIb += calcLeakCurrent;
                    }
                    if (cableItem.ThreadData.IsThread(SCS.ThreadLabel.C))
                    {
                        leakIc += calcLeakCurrent;
                    }
                }
            }
        }
        #endregion
    }
}
