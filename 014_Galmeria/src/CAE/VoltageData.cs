/*
 * Holds process-wide default supply voltages for network calculations in static members that the
 * static constructor sets once. U220 and U380 read the settable properties, so assigning those
 * properties changes what callers get. U400 and U230 come from private fields that have no setter.
 */
using System;

namespace Galmeria.CAE
{
    public class VoltageData
    {
        private static Double _U400;
        private static Double _U230;

        public static Double OnePhaseVoltage { set; get; }

        public static Double OnePhaseVoltageMax { set; get; }

        public static Double ThreePhaseVoltage { set; get; }

        public static Double MaxPhaseDisbalance { set; get; }


        static VoltageData()
        {
            _U400 = 400;
            // Phase voltage derived from the 400 V line voltage: 400 / √3 ≈ 230.94, so U230 is not
            // exactly 230.
            _U230 = 400/Math.Sqrt(3);

            OnePhaseVoltage = 220;
            OnePhaseVoltageMax = 230;
            ThreePhaseVoltage = 380;
        }

        /// <summary>
        /// Напряжение 220В для расчета силовой сети
        /// </summary>
        public static Double U220
        {
            get { return OnePhaseVoltage; }
        }

        /// <summary>
        /// Напряжение 380В для расчета силовой сети
        /// </summary>
        public static Double U380
        {
            get
            {
                return ThreePhaseVoltage;;
            }
        }

        /// <summary>
        /// Напряжение 400В для расчета силовой сети
        /// </summary>
        public static Double U400
        {
            get { return _U400; }
        }

        public static Double U230
        {
            get { return _U230; }
        }
        
    }
}
