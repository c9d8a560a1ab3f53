/*
 * Prepares and starts the Kz pass over a network. It first resets the stored Kz resistance of
 * every given fider. Then, for each starting shell, it reads five upper-system values from the
 * shell, writes them into KzResistUp of each of that shell's input fiders, and runs a new
 * ElShellKzIterator from that fider. All iterators share one ElKzParameters instance, which
 * callers reach through KzParameters.
 */
using Galmeria.Acad;
using Galmeria.CAE;
using Galmeria.ModuleBase;
using Galmeria.Platform.ModuleBase;
using System.Collections.Generic;
using Galmeria.Utils;
using System.Windows.Forms;

namespace Galmeria.Electrica
{
    public class ElKzCalculator : CwComponent
    {
        /// <summary>
        /// One instance for the lifetime of the calculator; every iterator created in CalculateKz
        /// receives this same object, so settings made through KzParameters apply to all later
        /// passes.
        /// </summary>
        [NotCheckedFieldOrPropCwComponent]
        private readonly ElKzParameters _kzParameters = new ElKzParameters();

        public void CalculateKz(AcadNet net, IEnumerable<IFidersShell> mainShells, IEnumerable<CaeFider> fiders)
        {
            // The reset runs before any shell is handled, so results from an earlier call are
            // cleared before the passes write new ones.
            ClearKzData(fiders);

            // The out call below assigns all five locals for each shell, so the starting zeros
            // only satisfy definite assignment.
            double System_Rkz_up_Full = 0, System_Rkz_up = 0, System_Xkz_up = 0, System_Rkz_up_0 = 0, System_Xkz_up_0 = 0;

            foreach (IFidersShell shell in mainShells)  // Данной процедуре передется список начальных оболочек.
            {
                CalculateUpperSystemR(shell, out System_Rkz_up_Full, out System_Rkz_up, out System_Xkz_up, out System_Rkz_up_0, out System_Xkz_up_0);

                foreach (CaeFider fider in shell.InputFiders)
                {
                    // The shell's Full value is stored as Znull; the other four values keep their
                    // own names.
                    fider.KzResistUp.Znull = System_Rkz_up_Full;
                    fider.KzResistUp.Rkz_up = System_Rkz_up;
                    fider.KzResistUp.Xkz_up = System_Xkz_up;
                    fider.KzResistUp.Rkz_up_0 = System_Rkz_up_0;
                    fider.KzResistUp.Xkz_up_0 = System_Xkz_up_0;

                    // A separate iterator is made for each input fider, and the second DoPass
                    // argument is null for this starting call.
                    var sh = new ElShellKzIterator(_kzParameters);    // На каждый входной фидер заходим вглубь сети.
                    sh.DoPass(fider, null);
                }
            }
        }

        private void ClearKzData(IEnumerable<CaeFider> fiders)
        {
            foreach (var fider in fiders)
            {
                fider.CalcResult.KzResult.ClearResistance();
            }
        }
        
        private void CalculateUpperSystemR(IFidersShell shell, 
            out double System_Rkz_up_Full, out double System_Rkz_up, 
            out double System_Xkz_up, out double System_Rkz_up_0, 
            out double System_Xkz_up_0)
        {
            shell.GetUpperSystemR(out System_Rkz_up_Full, out System_Rkz_up, out System_Xkz_up, out System_Rkz_up_0, out System_Xkz_up_0);
        }

        public ElKzParameters KzParameters
        {
            get
            {
                return _kzParameters;
            }
        }
    }
}
