/*
 * Runs the voltage-drop pass. For every input feeder of every main shell, it seeds the feeder's
 * upstream drop from the shell and then walks onward with a fresh iterator.
 */
using System.Collections.Generic;
using Galmeria.Acad;
using Galmeria.ModuleBase;
using Galmeria.CAE;

namespace Galmeria.Electrica
{
    public class ElDeltaUCalculator : CwComponent
    {
        public void CalculateDeltaUByIterators(AcadNet net, IEnumerable<IFidersShell> mainShells)
        {
            foreach (IFidersShell mainShell in mainShells)
            {
                foreach (CaeFider inFider in mainShell.InputFiders)
                {
                    ElShellDeltaUIterator iterator = new ElShellDeltaUIterator();
                    // dUup is assigned first, so DoPass receives the feeder with its upstream
                    // value already in place.
                    inFider.dUup = GetUpWireDU(mainShell, inFider);
                    iterator.DoPass(inFider, null);
                }
            }
        }

        public static double GetUpWireDU(IFidersShell shell, CaeFider inFider)
        {
            return shell.GetUpWireDeltaU(inFider);
        }

    }
}
