using System.Collections.Generic;
using Galmeria.CAE;

namespace Galmeria.Electrica.Calc
{
    /// <summary>
    /// Правила расчета мощностей (из Cae): данные расчета - CaePcData с коэффициентом спроса Кс
    /// по числу потребителей; магистральная сеть суммирует всех потребителей, питаемых от объекта,
    /// с Кс; расчетная мощность не меньше мощности наибольшего потребителя.
    /// </summary>
    public class CaePowerCalcFactory : IPowerCalcFactory
    {
        /// <summary>
        /// Коэффициент спроса/одновременности Кс по числу потребителей (число, Кс);
        /// промежуточные значения - по линейной интерполяции, за пределами таблицы - крайние.
        /// </summary>
        private static readonly double[,] KcTable =
        {
            { 1, 1.0 },
            { 2, 0.9 },
            { 3, 0.85 },
            { 5, 0.8 },
            { 8, 0.75 },
            { 10, 0.7 },
            { 15, 0.65 },
            { 20, 0.6 },
            { 30, 0.55 },
            { 50, 0.5 },
            { 100, 0.45 },
            { 200, 0.4 }
        };

        public IPowerCalcData CreateCalcData(IElSupplyObject calcObject)
        {
            FactoryPcData data = new FactoryPcData(calcObject);
            data.UseLowerU = calcObject.UseLowerU;
            data.LowerU1F = calcObject.LowerU1F;
            data.LowerU3F = calcObject.LowerU3F;
            return data;
        }

        /// <summary>
        /// Магистральная сеть: прямые потребители и потребители питаемых объектов (из их сетей
        /// потребителей) собираются в одну распределительную сеть и суммируются с Кс.
        /// </summary>
        public void CalculatePower(IPowerCalcData thisData,
            List<ConsumerData> directConsumers,
            List<IElSupplyObject> supplyConsumers)
        {
            thisData.InitDistribution();
            PcDistribution distribution = thisData.Distribution;
            distribution.AddConsumers(directConsumers);
            foreach (IElSupplyObject supplyConsumer in supplyConsumers)
            {
                IPowerCalcData supplyData = supplyConsumer.GetPowerCalculation() as IPowerCalcData;
                if (supplyData == null || !HasDistribution(supplyData)) continue;
                foreach (ConsumerData consumerData in supplyData.Distribution.Children)
                {
                    distribution.AddConsumer(consumerData);
                }
            }
            List<ConsumerData> consumers = new List<ConsumerData>();
            foreach (ConsumerData consumerData in distribution.Children)
            {
                consumers.Add(consumerData);
                thisData.SetMaxConsumer(consumerData);
            }
            ((PcResult)thisData).Calculate(true, consumers, thisData.CalcObject.PhaseCount);
        }

        /// <summary>
        /// Расчетная мощность не принимается меньше мощности наибольшего потребителя: если Кс
        /// снизил ее ниже, мощность и ток увеличиваются до нее (cos не меняется).
        /// </summary>
        public void CheckMaxConsumer(IPowerCalcData thisData)
        {
            ConsumerData maxConsumer = thisData.MaxConsumer;
            if (maxConsumer == null || thisData.Pcalc <= 0) return;
            double maxP = maxConsumer.Pnom / maxConsumer.Kpd;
            if (thisData.Pcalc >= maxP) return;

            PcResult data = (PcResult)thisData;
            double coef = maxP / data.Pcalc;
            data.MultiplyBy(coef);
            data.Qcalc *= coef;
            data.Icalc *= coef;
            data.RecalcPowerByPhaseDisbalance(thisData.CalcObject.PhaseCount);
        }

        /// <summary>
        /// Кс по числу потребителей (установленная мощность на него не влияет).
        /// </summary>
        private static double GetKc(int consumersCount, double Pinst)
        {
            int last = KcTable.GetLength(0) - 1;
            if (consumersCount <= KcTable[0, 0]) return KcTable[0, 1];
            if (consumersCount >= KcTable[last, 0]) return KcTable[last, 1];
            int i = 1;
            while (KcTable[i, 0] < consumersCount) i++;
            double n0 = KcTable[i - 1, 0], kc0 = KcTable[i - 1, 1];
            double n1 = KcTable[i, 0], kc1 = KcTable[i, 1];
            return kc0 + (kc1 - kc0) * (consumersCount - n0) / (n1 - n0);
        }

        private static bool HasDistribution(IPowerCalcData data)
        {
            foreach (object child in ((PcResult)data).Children)
            {
                if (child is PcDistribution) return true;
            }
            return false;
        }

        /// <summary>
        /// Данные расчета верхнего уровня: Кс берется из таблицы фабрики.
        /// </summary>
        private class FactoryPcData : CaePcData
        {
            public FactoryPcData(IElSupplyObject calcObject)
                : base(calcObject)
            {
            }

            protected override double GetKc(int consumersCount, double Pinst)
            {
                return CaePowerCalcFactory.GetKc(consumersCount, Pinst);
            }
        }
    }
}
