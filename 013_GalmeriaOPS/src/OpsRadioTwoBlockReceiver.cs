/*
 * Registers the receiver block of a two-block radio-wave detector as a guard annunciator with UGO
 * type 5019.
 */
using System;
using Galmeria.Acad;
using Galmeria.CAE;

namespace Galmeria.OPS
{
    [UgoType(5019, Text = "Извещатель радиоволновой двублочный. Приемник(ОПС)", Version = version)]
    public class OpsRadioTwoBlockReceiver : OpsGuardAnnunciator
    {
        /// <summary>
        /// Passed as the Version argument of the UgoType attribute.
        /// </summary>
        public const int version = 19; // версия

        public OpsRadioTwoBlockReceiver()
            : base()
        {
        }
    }
}
