/*
 * Declares the emitter block of a two-block active optoelectronic guard annunciator as UGO type
 * 5016, adding no behavior of its own.
 */
using Galmeria.Acad;

namespace Galmeria.OPS
{
    [UgoType(5016, Text = "Извещатель охранный оптико-электронный активный двублочный. Излучатель(ОПС)", Version = version)]
    public class OpsOptoelectronicActiveTwoBlockSender : OpsGuardAnnunciator
    {
        public const int version = 19;
    }
}
