using Galmeria.Acad;

namespace Galmeria.OPS
    {
    /// <summary>
    /// Извещатель радиоволновой двублочный, излучатель.
    /// </summary>
    [UgoType(5018, Text = "Извещатель радиоволновой двублочный. Излучатель(ОПС)", Version = version)]
    public class OpsRadioTwoBlockSender : OpsGuardAnnunciator
        {
        /// <summary>Версия</summary>
        public const int version = 19;
        }
    }
