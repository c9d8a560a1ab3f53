/*
 * Runs the whole electrical calculation for a loaded net in a fixed order. It classifies the
 * nodes, computes power, resets and computes voltage drops, then computes leakage currents. Short
 * circuit is computed with IsCalcMinMode true and then false, followed by conductor heating under
 * short circuit and optional checks. Finally it saves the modified objects. A performance record
 * is written after each stage, and the measurement is closed at the end.
 */
using System.Collections.Generic;
using Galmeria.Acad;
using Galmeria.CAE;
using Galmeria.ModuleBase;
using Galmeria.Platform.ModuleBase;
using Galmeria.SCS;
using Galmeria.Common.Nets;

namespace Galmeria.Electrica
{
    public class ElNetCalculator : CwComponent
    {
        [NotCheckedFieldOrPropCwComponent]
        private IElCalcCheckService _checkService;

        public void CalculateAcadNet(AcadNet net)
        {
            net.StartPerfomanceMeasure();
            List<IFidersShell> mainShells = new List<IFidersShell>();
            List<CaeFider> fiders = new List<CaeFider>();
            List<IFidersShell> shells = new List<IFidersShell>();
            List<IElSupplyObject> powerCalcObjects = new List<IElSupplyObject>();
            List<IGroupNetConsumers> grNetConsumers = new List<IGroupNetConsumers>();
            // Fills the lists from net.Nodes; one node can land in several lists if it implements
            // several of the interfaces.
            InitCalculation(net, mainShells, fiders, shells, powerCalcObjects, grNetConsumers);
            net.DoPerfomanceRecord("CalculateAcadNet Init");
            ScsWireCommonModule.PowerCalculator.CalculatePower(net, fiders, powerCalcObjects);
            net.DoPerfomanceRecord("CalculateAcadNet Power");
            // Both drop values are zeroed for every group consumer before the delta-U pass, so
            // that pass starts from zero for each group.
            foreach (IGroupNetConsumers grNet in grNetConsumers)
            {
                // сброс потерь напряжения
                grNet.FiderDeltaU = 0;
                grNet.UpperDeltaU = 0;
            }
            ScsWireCommonModule.DeltaUCalculator.CalculateDeltaUByIterators(net, mainShells);
            net.DoPerfomanceRecord("CalculateAcadNet DeltaU");
            ScsWireCommonModule.LeakICalculator.CalculateLeakI(net);
            net.DoPerfomanceRecord("CalculateAcadNet LeakI");
            // Short circuit is computed twice on the shared KzParameters, first with the min-mode
            // flag set and then with it cleared. The flag stays false after this method returns.
            ScsWireCommonModule.KzCalculator.KzParameters.IsCalcMinMode = true;
            ScsWireCommonModule.KzCalculator.CalculateKz(net, mainShells, fiders);
            ScsWireCommonModule.KzCalculator.KzParameters.IsCalcMinMode = false;
            ScsWireCommonModule.KzCalculator.CalculateKz(net, mainShells, fiders);
            net.DoPerfomanceRecord("CalculateAcadNet Kz");
            ScsWireCommonModule.KzWireHeatCalculator.CalculateKzWireHeat(net, fiders);
            net.DoPerfomanceRecord("CalculateAcadNet KzWireHeat");
            // The check service is optional; when none is assigned, the check stage is skipped but
            // its performance record is still written.
            if(CheckService != null)
            {
                CheckService.CheckCalcs(net, powerCalcObjects);
            }
            net.DoPerfomanceRecord("CalculateAcadNet Check");
            net.SaveMeModifiedObjects();
            mainShells.Clear();
            fiders.Clear();
            grNetConsumers.Clear();
            powerCalcObjects.Clear();
            net.EndPerfomanceMeasure("CalculateAcadNet All");
        }

        /// <summary>
        /// Sorts every node of the net by interface. Shells flagged IsMainShell go to mainShells,
        /// and any shell that is not IsSubBoard goes to shells, so a main shell can appear in both.
        /// Feeders, group consumers and supply objects are collected by type test.
        /// </summary>
        private void InitCalculation(AcadNet net, List<IFidersShell> mainShells, List<CaeFider> fiders, List<IFidersShell> shells, List<IElSupplyObject> powerCalcObjects, List<IGroupNetConsumers> grNetConsumers)
        {
            mainShells.Clear();
            fiders.Clear();
            grNetConsumers.Clear();
            powerCalcObjects.Clear();
            foreach (Node node in net.Nodes)
            {
                IFidersShell shell = node as IFidersShell;
                if (shell != null)
                {
                    if (shell.IsMainShell)
                    {
                        mainShells.Add(shell);
                    }
                    if (!shell.IsSubBoard)
                    {
                        shells.Add(shell);
                    }
                }
                CaeFider fider = node as CaeFider;
                if (fider != null)
                {
                    fiders.Add(fider);
                }
                IGroupNetConsumers grNet = node as IGroupNetConsumers;
                if (grNet != null)
                {
                    grNetConsumers.Add(grNet);
                }
                IElSupplyObject powerCalc = node as IElSupplyObject;
                if (powerCalc != null)
                {
                    powerCalcObjects.Add(powerCalc);
                }
            }
        }
        
        public IElCalcCheckService CheckService
        {
            get { return _checkService; }
            set { _checkService = value; }
        }

    }
}
