using Galmeria.CAE;

namespace Galmeria.Electrica.Calc
{
    public interface IPowerCalcData
    {
        /// <summary>
        /// No setter here; the object is given when the data is created through
        /// IPowerCalcFactory.CreateCalcData.
        /// </summary>
        IElSupplyObject CalcObject { get; }
        double Pinst { get; set; }
        double Pcalc { get; set; }
        double Qcalc { get; set; }
        double Icalc { get; set; }
        double CosPhi { get; set; }
        double Kc { get; set; }
        double PcalcPhase { get; set; }
        double QcalcPhase { get; set; }
        double IcalcPhase { get; set; }
        double CosPhiPhase { get; set; }

        double PcalcResult { get; }
        double IcalcResult { get; }
        double CosPhiResult { get; }
        double PhaseAPrp { get; }
        double PhaseBPrp { get; }
        double PhaseCPrp { get; }
        double PhaseDisbalance { get; set; }
        bool IsDistributionNet { get; set; }
        double Istart { get; set; }

        /// <summary>
        /// Использовать ручную минимальную корректировку uf,
        /// количество которой - UseLowerUf - устанавливается в false
        /// при автоматическом выборе Uf.
        /// </summary>
        bool UseLowerU { get; set; }

        /// <summary>
        /// Ручное введенное значение минимальной корректировки напряжения в сети 
        /// (пример корректировки: 220 В изменено на 215 В).
        /// Используется если UseLowerUf == true.
        /// </summary>
        double LowerU1F { get; set; }


        /// <summary>
        /// Ручное введенное значение минимальной корректировки напряжения в сети 
        /// (пример корректировки: 380 В изменено на 375 В).
        /// Используется если UseLowerUf == true.
        /// </summary>
        double LowerU3F { get; set; }

        /// <summary>
        /// Distribution has no setter; the interface sets it up through InitDistribution.
        /// </summary>
        void InitDistribution();
        PcDistribution Distribution { get; }

        /// <summary>
        /// The MaxConsumer property has no setter; the interface changes it through SetMaxConsumer.
        /// </summary>
        void SetMaxConsumer(ConsumerData consumerData);
        ConsumerData MaxConsumer { get; }
        void SetDataFrom(PcResult data);
        bool IsOnePhaseLoad { get; }
    }
}
