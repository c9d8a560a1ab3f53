using System;
using System.Collections.Generic;
using System.Linq;
using Galmeria.CAE;

namespace Galmeria.Electrica
{
    /// <summary>
    /// Итератор расчёта токов утечки по фидерам щитов.
    ///     Перед обработкой фидера обнуляются его токи утечки и обрабатывается групповая сеть,
    ///     после обработки к токам фидера добавляются токи питающих фидеров.
    /// </summary>
    public class ElShellLeakIIterator : ElShellIterator
    {
        //обработанные фидеры
        private List<CaeFider> _processedFiders;
        //Стартовый конструктор
        public ElShellLeakIIterator(List<CaeFider> processedFiders)
        {
            _processedFiders = processedFiders;
        }
        protected override void DoBefor(CaeFider thisItem, CaeFider prevItem)
        {
            // The shared list makes each fider processed once per pass; without it a fider reached
            // twice would be zeroed again and lose its accumulated currents.
            if (_processedFiders.Contains(thisItem))
                return;
            // Zeroed before the group net runs so its leak currents are added to a clean total
            // rather than to a previous calculation.
            thisItem.CalcResult.LeakIa = 0;
            thisItem.CalcResult.LeakIb = 0;
            thisItem.CalcResult.LeakIc = 0;
            // Cached here because DoAfter sums the leak currents of exactly this list once the
            // pass returns from the fider.
            thisItem.SupplyFidersCashe = thisItem.GetShellSupplyFiders(true);
            //если фидер выходной, то обрабатываем его групповую сеть, если она есть
            if (thisItem.FiderType == FiderTypeEnum.OUTPUT_FIDER && thisItem.FiderGroupNet != null)
            {
                ElGroupNetItem rootOfGroup = thisItem.FiderGroupNet.RootItem as ElGroupNetItem;
                if (rootOfGroup != null)
                {
                    //Обрабатываем групповую сеть
                    ElGroupLeakIIterator iterator = new ElGroupLeakIIterator(_processedFiders);
                    // The group iterator gets the same processed list, so fiders met inside the
                    // group net count as done for the shell pass too.
                    iterator.DoPass(rootOfGroup, null);
                }
            }
        }

        protected override void DoAfter(CaeFider thisItem, CaeFider prevItem)
        {
            // Marking the fider as processed before summing keeps a later visit from adding the
            // supply currents a second time.
            if (_processedFiders.Contains(thisItem))
                return;
            //отмечаем, что по данному фидеру обработка завершена
            _processedFiders.Add(thisItem);
            // Example: supply fiders with Ia of 2 and 3 add 5 to this fider's Ia; an empty supply
            // list adds nothing.
            double iA = 0, iB = 0, iC = 0;
            //суммируем токи утечки питающих фидеров
            foreach (CaeFider supplyNode in thisItem.SupplyFidersCashe)
            {
                iA += supplyNode.CalcResult.LeakIa;
                iB += supplyNode.CalcResult.LeakIb;
                iC += supplyNode.CalcResult.LeakIc;
            }
            //добавляем их к токам утечки данного фидера
            thisItem.CalcResult.LeakIa += iA;
            thisItem.CalcResult.LeakIb += iB;
            thisItem.CalcResult.LeakIc += iC;
        }
    }
}
