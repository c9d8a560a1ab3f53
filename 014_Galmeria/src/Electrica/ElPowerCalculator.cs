/*
 * Computes power and current loads across an electrical supply network and stores the results on
 * each object. CalculatePower runs the same sequence twice, first in normal mode and then in
 * emergency mode. Each pass clears every object's flag and data, walks each object's suppliers
 * depth-first in CalculateNet so suppliers are done before their consumers, rolls consumers up
 * each feeder's group tree, and copies the pass's results into either the normal or the emergency
 * fields. The IsPowerCalculate flag on each object is the shared state that marks finished work
 * within a pass, and section feeders are filled last from their shell's input feeders.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Galmeria.Acad;
using Galmeria.CAE;
using Galmeria.Et;
using Galmeria.ModuleBase;
using Galmeria.Platform.ModuleBase;
using Galmeria.Studio.Forms;
using Galmeria.Studio.Tree;
using Galmeria.Data;
using Galmeria.SCS;
using Galmeria.Electrica.Calc;

namespace Galmeria.Electrica
{
    public class ElPowerCalculator : CwComponent, IConsumerPowerCalculator
    {
        /// <summary>
        /// Registers this instance as the static power calculator used by CaeConsumer and
        /// ConsumerData before the base initialisation runs.
        /// </summary>
        public override int initialize()
        {
            CaeConsumer.PowerCalculator = this;
            ConsumerData.PowerCalculator = this;
            return base.initialize();
        }

        /// <summary>
        /// Selects which result fields a pass fills and whether emergency supply connections are
        /// followed when suppliers are looked up.
        /// </summary>
        public enum CalcMode
        {
            NORMAL,
            EMERGENCY
        }

        /// <summary>
        /// Creates per-object calculation data and performs the mains-network and maximum-consumer
        /// calculations; it must be set before CalculatePower, because every pass calls it.
        /// </summary>
        [NotCheckedFieldOrPropCwComponent]
        private IPowerCalcFactory _appCalcFactory;
        public IPowerCalcFactory AppCalcFactory { get { return _appCalcFactory; } set { _appCalcFactory = value; } }

        public void CalculatePower(AcadNet net, IEnumerable<CaeFider> fiders, IEnumerable<IElSupplyObject> powerCalcObjects)
        {
            CalcMode calculationMode = CalcMode.NORMAL;
            // This empty feeder is only handed to CalculateGroups; CalculateGroup replaces its own
            // copy of the argument with each feeder, so this value is never used in a calculation.
            var curFider = new CaeFider();
            // Clearing first is required because CalculateNet skips objects whose IsPowerCalculate
            // flag is already set; without it the second pass would reuse first-pass data.
            ClearData(powerCalcObjects);

            foreach (var calcObjet in powerCalcObjects)
            {
                CalculateNet(calcObjet, new List<IElSupplyObject>(), calculationMode);
            }
            CalculateGroups(fiders, curFider, calculationMode);
            // Normal results must be saved before the emergency pass clears each object's
            // calculation data.
            SaveResults(powerCalcObjects, calculationMode);

            calculationMode = CalcMode.EMERGENCY;
            ClearData(powerCalcObjects);

            foreach (var calcObjet in powerCalcObjects)
            {
                CalculateNet(calcObjet, new List<IElSupplyObject>(), calculationMode);
            }
            CalculateGroups(fiders, curFider, calculationMode);
            SaveResults(powerCalcObjects, calculationMode);

            //расчитываем результаты для разделителей
            foreach (var fider in fiders)
            {
                // Section feeders are handled after both passes because they copy the normal
                // results of input feeders, which SaveResults has stored by then.
                if (fider.FiderType == FiderTypeEnum.SECTION_FIDER)
                {
                    CalcSectionFider(fider);
                }
            }
            curFider = null;
        }

        /// <summary>
        /// Fills a section feeder's result from the input feeder of its shell with the largest
        /// normal current, keeping the first one on ties; with no input feeders every value is set
        /// to zero. The Normal-suffixed source values are written into the fields that SaveResults
        /// fills in emergency mode, and the feeder is then saved. Example: input feeders at 40 A
        /// and 55 A make the section feeder take the 55 A feeder's values.
        /// </summary>
        private void CalcSectionFider(CaeFider secFider)
        {
            if (secFider.FiderType != FiderTypeEnum.SECTION_FIDER) return;

            // Only feeders whose main owner implements IFidersShell have input feeders to compare;
            // other feeders are left untouched and unsaved.
            var sb = secFider.MainOwner as IFidersShell;
            if (sb == null) return;
            CaeFider fider = null;
            //ищем фидер с макс нагрузкой (так как нельзя включать разделитель между несколькими, значит нагрузку с одного из двух)
            foreach (CaeFider item in sb.InputFiders)
            {
                if (fider == null)
                {
                    fider = item;
                }
                else
                {
                    if (item.CalcResult.IcalcNormal > fider.CalcResult.IcalcNormal)
                    {
                        fider = item;
                    }
                }
            }
            SCS.ScsPwCalcResult secFiderResult = secFider.CalcResult;
            if (fider == null)
            {
                secFiderResult.Pinst = 0;
                secFiderResult.Pcalc = 0;
                secFiderResult.Icalc = 0;
                secFiderResult.CosPhi = 0;
                secFiderResult.Istart = 0;
                secFiderResult.Sa = 0;
                secFiderResult.Sb = 0;
                secFiderResult.Sc = 0;
                secFiderResult.PhaseDisbalance = 0;
            }
            else
            {
                SCS.ScsPwCalcResult result = fider.CalcResult;
                secFiderResult.Pinst = result.PinstNormal;
                secFiderResult.Pcalc = result.PcalcNormal;
                secFiderResult.Icalc = result.IcalcNormal;
                secFiderResult.CosPhi = result.CosPhiNormal;
                secFiderResult.Istart = result.IstartNormal;
                secFiderResult.Sa = result.SaNormal;
                secFiderResult.Sb = result.SbNormal;
                secFiderResult.Sc = result.ScNormal;
                secFiderResult.PhaseDisbalance = result.PhaseDisbalanceNormal;
            }
            secFider.SaveMe();
        }

        /// <summary>
        /// Resets each object so the next CalculateNet pass recomputes it instead of treating it as
        /// done.
        /// </summary>
        private void ClearData(IEnumerable<IElSupplyObject> powerCalcObjects)
        {
            foreach (var calcObjet in powerCalcObjects)
            {
                calcObjet.IsPowerCalculate = false;
                calcObjet.SetCalculationData(null);
            }
        }

        /// <summary>
        /// Copies each object's computed data into its stored result and then saves the object.
        /// Normal mode uses the Normal-suffixed fields and emergency mode uses the plain fields.
        /// PhaseAPrp, PhaseBPrp and PhaseCPrp map to Sa, Sb and Sc. IsDistributionNet is written in
        /// both modes, so the emergency pass decides its final value.
        /// </summary>
        private void SaveResults(IEnumerable<IElSupplyObject> powerCalcObjects, CalcMode calculationMode)
        {
            foreach (var calcObject in powerCalcObjects)
            {
                var resultData = calcObject.GetPowerCalculation() as IPowerCalcData;
                var calcResult = calcObject.CalcResult;
                if (calculationMode == CalcMode.NORMAL)
                {
                    calcResult.PinstNormal = resultData.Pinst;
                    calcResult.PcalcNormal = resultData.PcalcResult;
                    calcResult.IcalcNormal = resultData.IcalcResult;
                    calcResult.CosPhiNormal = resultData.CosPhiResult;
                    calcResult.SaNormal = resultData.PhaseAPrp;
                    calcResult.SbNormal = resultData.PhaseBPrp;
                    calcResult.ScNormal = resultData.PhaseCPrp;
                    calcResult.PhaseDisbalanceNormal = resultData.PhaseDisbalance;
                    calcResult.IsDistributionNet = resultData.IsDistributionNet;
                    calcResult.IstartNormal = resultData.Istart;
                }
                else
                {
                    calcResult.Pinst = resultData.Pinst;
                    calcResult.Pcalc = resultData.PcalcResult;
                    calcResult.Icalc = resultData.IcalcResult;
                    calcResult.CosPhi = resultData.CosPhiResult;
                    calcResult.Sa = resultData.PhaseAPrp;
                    calcResult.Sb = resultData.PhaseBPrp;
                    calcResult.Sc = resultData.PhaseCPrp;
                    calcResult.PhaseDisbalance = resultData.PhaseDisbalance;
                    calcResult.IsDistributionNet = resultData.IsDistributionNet;
                    calcResult.Istart = resultData.Istart;

                }
                (calcObject as AcadObject).Save();
            }
        }

        /// <summary>
        /// Computes one object after all its suppliers, recursively, and marks it done so that each
        /// object is computed once per pass. upObjects is the chain of objects from the starting
        /// object down to the caller. A fresh copy extended with this object is passed to each
        /// supplier, so sibling branches never share a path.
        /// </summary>
        private void CalculateNet(IElSupplyObject calcObject, List<IElSupplyObject> upObjects, CalcMode calculationMode)
        {
            var _upObjects = new List<IElSupplyObject>();
            _upObjects.AddRange(upObjects);
            _upObjects.Add(calcObject);

            //если в цикл уже попадался данный объект и заново рассматриваем
            //значит он неправильно подключен и образуется петля
            if (upObjects.Contains(calcObject))
            {
                // Example: if A needs supplier B and B needs A, the path is A, B and then A again,
                // so the message lists A, B, A. The repeated object gets empty calc data and is
                // marked done so that other branches stop at it.
                string msg = "Обнаружен цикл в сети:";
                foreach (var obj in _upObjects)
                {
                    var acadObj = obj as AcadObject;
                    if (acadObj != null)
                    {
                        msg += "\n";
                        msg += String.Format("{0} - {1}", acadObj.MainOwner.TitleName, acadObj.TitleName);
                    }
                }
                msg += "\nРазорвите соединение";
                var calcData = AppCalcFactory.CreateCalcData(calcObject) as PcResult;
                calcObject.SetCalculationData(calcData);
                calcObject.IsPowerCalculate = true;

                GalvaRio.Utils.MessageBox.Show(msg, "Ошибка подключения в сети", Galmeria.Utils.BvMessageBoxButton.OK, Galmeria.Utils.BvMessageBoxImage.Warning);
                return;
            }

            // Already computed in this pass, for instance as a supplier of an earlier object, so
            // its stored data is reused.
            if (calcObject.IsPowerCalculate) return;

            var consumerDataList = calcObject.GetConsumerData();

            //подключение через ОЗН или другой?
            var considerEmergency = false;
            if (calculationMode == CalcMode.EMERGENCY) considerEmergency = true;

            // In emergency mode the supplier lookup is asked to consider emergency connections, so
            // the two passes may walk different supplier sets.
            var supplyCalcObjects = calcObject.GetSupplyCalcObjects(considerEmergency);

            foreach (var supplyCalcObject in supplyCalcObjects)
            {
                // Suppliers must be finished first because CalculatePowerData reads their results
                // when building this object's data.
                if (!supplyCalcObject.IsPowerCalculate)
                {
                    CalculateNet(supplyCalcObject, _upObjects, calculationMode);
                }
            }

            var thisData = AppCalcFactory.CreateCalcData(calcObject);
            CalculatePowerData(thisData, consumerDataList, supplyCalcObjects);
            calcObject.SetCalculationData(thisData as PcResult);
            calcObject.IsPowerCalculate = true;
        }

        /// <summary>
        /// Sums distribution-network consumers by phase, then derives installed and calculated
        /// power, cosφ and current. Each consumer adds Pnom to its phase's installed total,
        /// Pnom/Kpd to active power and Pnom·tgφ/Kpd to reactive power. Three-phase consumers also
        /// add Qnom as compensation, and consumers with any other phase value are ignored.
        /// </summary>
        private void CalculateDistributionPower(IPowerCalcData calcData)
        {
            var phaceCount = calcData.CalcObject.PhaseCount;
            var thisData = calcData.Distribution;

            foreach (ConsumerData item in calcData.Distribution.Children)
            {
                switch (item.Phase)
                {
                    case ElPhaseEnum.ABC:
                        thisData.Pabc_inst += item.Pnom;
                        thisData.Pabc += item.Pnom / item.Kpd;
                        thisData.Qabc += (item.Pnom * item.TgPhi) / item.Kpd;
                        thisData.QabcComp += item.Qnom;
                        break;
                    case ElPhaseEnum.A:
                        thisData.Pa_inst += item.Pnom;
                        thisData.Pa += item.Pnom / item.Kpd;
                        thisData.Qa += (item.Pnom * item.TgPhi) / item.Kpd;
                        break;
                    case ElPhaseEnum.B:
                        thisData.Pb_inst += item.Pnom;
                        thisData.Pb += item.Pnom / item.Kpd;
                        thisData.Qb += (item.Pnom * item.TgPhi) / item.Kpd;
                        break;
                    case ElPhaseEnum.C:
                        thisData.Pc_inst += item.Pnom;
                        thisData.Pc += item.Pnom / item.Kpd;
                        thisData.Qc += (item.Pnom * item.TgPhi) / item.Kpd;
                        break;
                    default:
                        break;
                }
            }

            //Расчет прод (макс) нагрузок

            if (phaceCount == PhaseCountEnum.ONE)
            {
                // For a single-phase object only the A, B and C totals count; the three-phase
                // consumer sums are left out of these results.
                thisData.Pinst = thisData.Pa_inst + thisData.Pb_inst + thisData.Pc_inst;
                thisData.Pcalc = thisData.Pa + thisData.Pb + thisData.Pc;
                thisData.Qcalc = thisData.Qa + thisData.Qb + thisData.Qc;
                // With nothing installed the method returns before cosφ and current are set, which
                // also avoids dividing by zero.
                if (thisData.Pinst == 0)
                {
                    return;
                }
                var p = thisData.Pa + thisData.Pb + thisData.Pc;
                var q = thisData.Qcalc;

                // cosφ = P/√(P²+Q²); for example, P 3 and Q 4 give 0.6.
                thisData.CosPhi = p / Math.Sqrt(p * p + q * q);

                double Unom;
                // When a lowered supply voltage is enabled, it replaces the standard single-phase
                // voltage in the current formula.
                if (calcData.UseLowerU)
                {
                    Unom = calcData.LowerU1F;
                }
                else
                {
                    Unom = VoltageData.OnePhaseVoltage;
                }
                // Single-phase current is I = P·1000/(cosφ·U); for example, 2 kW at cosφ 1 with
                // 220 V gives about 9.1 A.
                thisData.Icalc = (p * 1000) / (thisData.CosPhi * Unom);

                thisData.RecalcPowerByPhaseDisbalance(PhaseCountEnum.ONE, Unom);
                return;
            }

            // для 3ф

            thisData.Pinst = thisData.Pa_inst + thisData.Pb_inst + thisData.Pc_inst + thisData.Pabc_inst;
            thisData.Pcalc = thisData.Pa + thisData.Pb + thisData.Pc + thisData.Pabc;
            // Compensation is subtracted from total reactive power, so Qcalc can become negative
            // when compensation exceeds demand.
            thisData.Qcalc = (thisData.Qa + thisData.Qb + thisData.Qc + thisData.Qabc) - thisData.QabcComp;
            // Returns early only when there is neither load nor compensation; compensation alone
            // still proceeds and gives cosφ 0.
            if (thisData.Pinst == 0 && thisData.QabcComp == 0)
            {
                return;
            }

            var p1 = thisData.Pcalc;
            var q1 = thisData.Qcalc;

            thisData.CosPhi = p1 / Math.Sqrt(p1 * p1 + q1 * q1);
            double Unom3;
            if (calcData.UseLowerU)
            {
                Unom3 = calcData.LowerU3F;
            }
            else
            {
                Unom3 = VoltageData.ThreePhaseVoltage;
            }

            // Three-phase current: I = P*1000/(cosφ*U*√3). Example: 10 kW at cosφ 0.8 and 380 V
            // gives about 19 A. Compensation alone (cosφ 0) gives its reactive current Q*1000/(U*√3).
            thisData.Icalc = thisData.CosPhi == 0 ? Math.Abs(q1) * 1000 / (Unom3 * Math.Sqrt(3)) : (p1 * 1000) / (thisData.CosPhi * Unom3 * Math.Sqrt(3));

            thisData.RecalcPowerByPhaseDisbalance(PhaseCountEnum.THREE, Unom3);
        }

        private void CalculateGroups(IEnumerable<CaeFider> fiders, CaeFider _curFider, CalcMode calculationMode)
        {
            foreach (var fider in fiders)
            {
                CalculateGroup(fider, _curFider, calculationMode);
            }
        }

        /// <summary>
        /// Computes one feeder's group tree, then clears the root's accumulated consumer lists,
        /// refreshes the cable table currents and asks the feeder to rebuild its connection net.
        /// Feeders without a group net are skipped. The parameter is set to the feeder itself so
        /// node calculations use this feeder's data and voltage settings; the caller's variable
        /// does not change.
        /// </summary>
        private void CalculateGroup(CaeFider group, CaeFider _curFider, CalcMode calculationMode)
        {
            _curFider = group;
            if (group.FiderGroupNet == null) return;

            var thisGroupNode = group.FiderGroupNet.RootItem as ElGroupNetItem;

            CalcNextGroupNode(thisGroupNode, _curFider, calculationMode);

            // After the bottom-up walk the root holds every consumer of the tree; clearing it
            // leaves no list filled once the feeder is done.
            thisGroupNode.DirectConsumers.Clear();
            thisGroupNode.SupplyConsumers.Clear();
            group.FiderGroupNet.CableTable.FillCabelCurrents();
            group.OnRebuildConnNet();
        }

        /// <summary>
        /// Post-order walk: each child is computed first. Its direct consumers are then merged into
        /// this node without duplicates, its supply consumers are appended as they are, and the
        /// child's lists are emptied. Each node is therefore calculated over the consumers of its
        /// whole subtree, and only the node being worked on holds them.
        /// </summary>
        private void CalcNextGroupNode(ElGroupNetItem thisItem, CaeFider _curFider, CalcMode calculationMode)
        {
            thisItem.ClearConsumers();
            foreach (ElGroupNetItem item in thisItem.Children)
            {
                CalcNextGroupNode(item, _curFider, calculationMode);

                ConsumerData.AddUniqRange(thisItem.DirectConsumers, item.DirectConsumers);
                thisItem.SupplyConsumers.AddRange(item.SupplyConsumers);
                item.DirectConsumers.Clear();
                item.SupplyConsumers.Clear();
            }

            CalcThisGroupNode(thisItem, _curFider, calculationMode);
        }

        /// <summary>
        /// Adds this node's own consumers to those gathered from its children and computes its
        /// current and cosφ. Normal-suffixed values are set only in normal mode, while Icalc and
        /// CosPhi are set in every pass, so after CalculatePower they hold emergency results.
        /// </summary>
        private void CalcThisGroupNode(ElGroupNetItem thisItem, CaeFider _curFider, CalcMode calculationMode)
        {
            thisItem.AddOwnConsumers();

            // Calc data is created for the feeder, not the node, so feeder settings such as the
            // lowered voltage apply to every node.
            var thisData = AppCalcFactory.CreateCalcData(_curFider);

            CalculatePowerData(thisData, thisItem.DirectConsumers, thisItem.SupplyConsumers);
            if (calculationMode == CalcMode.NORMAL)
            {
                thisItem.IcalcNormal = thisData.IcalcResult;
                thisItem.CosPhiNormal = thisData.CosPhiResult;
            }

            thisItem.Icalc = thisData.IcalcResult;
            thisItem.CosPhi = thisData.CosPhiResult;

            var cableItem = thisItem as ElGroupCable;
            if (cableItem != null)
            {
                // Without a cable type there is no impedance, so the node's own voltage drop is
                // zero.
                if (cableItem.WireCable == null)
                {
                    cableItem.dUthis = 0;
                }
                else
                {
                    var cR = cableItem.WireCable.R1_Safe;
                    var cX = cableItem.WireCable.X1_Safe;
                    // Parallel cables divide resistance and reactance by the cable count; for
                    // example, R 0.6 over 3 cables gives 0.2.
                    if (cableItem.IsWireDuplicateMode)
                    {
                        cR = cR / cableItem.CabelNumber;
                        cX = cX / cableItem.CabelNumber;
                    }
                    // Negative impedance values are clamped to zero.
                    if (cX <= 0) cX = 0;
                    if (cR <= 0) cR = 0;

                    cableItem.CableR = cR;
                    cableItem.CableX = cX;

                    cableItem.IsOnePhaseLoad = thisData.IsOnePhaseLoad;

                    double u220 = VoltageData.U220;
                    double u380 = VoltageData.U380;
                    if (((IElSupplyObject)_curFider).UseLowerU)
                    {
                        u220 = ((IElSupplyObject)_curFider).LowerU1F;
                        u380 = ((IElSupplyObject)_curFider).LowerU3F;
                    }

                    // The working voltage is the phase voltage for single-phase load and the line
                    // voltage otherwise, taken from the feeder's lowered values when it uses them.
                    if (thisData.IsOnePhaseLoad)
                    {
                        cableItem.WorkDeltaU = u220;
                    }
                    else
                    {
                        cableItem.WorkDeltaU = u380;
                    }
                }
            }
        }
        /// <summary>
        /// Chooses between the distribution and mains calculations. Each direct consumer first gets
        /// its rated and starting currents from CalcConsumer, the largest starting current is kept
        /// and the maximum consumer is tracked. When there are no supply objects and no direct
        /// consumer is itself a supply, the per-phase distribution sum is used; otherwise the
        /// factory computes the mains network. The maximum-consumer check runs in both cases.
        /// </summary>
        private void CalculatePowerData(IPowerCalcData thisData, List<ConsumerData> directConsumers, List<IElSupplyObject> supplyConsumers)
        {
            bool existsSupplyConsumer = false;
            foreach (var directConsumerData in directConsumers)
            {
                if (directConsumerData.IsSupply)
                {
                    existsSupplyConsumer = true;
                }

                CalcConsumer(directConsumerData);

                // Keeps the largest starting current; consumers at 30 A and 45 A leave 45 A.
                if (thisData.Istart < directConsumerData.Istart)
                {
                    thisData.Istart = directConsumerData.Istart;
                }
                thisData.SetMaxConsumer(directConsumerData);
            }

            if (supplyConsumers.Count == 0 && !existsSupplyConsumer)
            { // расчет распр сети 0.4 
                thisData.InitDistribution();
                foreach (var directConsumer in directConsumers)
                {
                    thisData.Distribution.AddConsumer(directConsumer);
                }
                CalculateDistributionPower(thisData);
                // Distribution results are copied back into the calc data so both branches leave
                // their results in the same place.
                thisData.SetDataFrom(thisData.Distribution);
                thisData.IsDistributionNet = true;
            }
            else
            { // расчет магистральной сети
                AppCalcFactory.CalculatePower(thisData, directConsumers, supplyConsumers);
                thisData.IsDistributionNet = false;
            }

            AppCalcFactory.CheckMaxConsumer(thisData);

        }

        /// <summary>
        /// Sets the consumer's rated current from input power Pnom/Kpd. Three-phase consumers use
        /// the line voltage with √3, and all others use the phase voltage. Example: 5 kW, Kpd 0.9
        /// and cosφ 0.85 at 380 V give 5556/(0.85·380·1.732) ≈ 9.9 A. Starting current is computed
        /// only for Kstart above 1; otherwise the existing Istart is left as it is.
        /// </summary>
        public void CalcConsumer(ConsumerData consumer)
        {
            var KPD = consumer.Pnom / consumer.Kpd;
            if (consumer.Phase == ElPhaseEnum.ABC)
            {
                consumer.Inom = (KPD * 1000) / (consumer.CosPhi * VoltageData.U380 * Math.Sqrt(3));
            }
            else
            {
                consumer.Inom = (KPD * 1000) / (consumer.CosPhi * VoltageData.U220);
            }
            if (consumer.Kstart > 1)
            {
                consumer.Istart = consumer.Inom * consumer.Kstart;
            }
        }

        /// <summary>
        /// Rated current for the given data. Efficiency outside (0, 1] is treated as 1, so 0 and
        /// 1.2 both use Pnom as input power. Phase counts other than one or three return 0.
        /// </summary>
        double IConsumerPowerCalculator.CalcINom(double Pnom, PhaseCountEnum PhaseCount, double CosPhi, double KPD)
        {
            if (KPD <= 0)
            {
                KPD = 1;
            }
            if (KPD > 1)
            {
                KPD = 1;
            }

            double pD = Pnom / KPD;
            switch (PhaseCount)
            {
                case PhaseCountEnum.ONE:
                    return (pD * 1000) / (CosPhi * VoltageData.U220);
                case PhaseCountEnum.THREE:
                    return (pD * 1000) / (CosPhi * VoltageData.U380 * Math.Sqrt(3));
            }
            return 0;
        }
    }
}
