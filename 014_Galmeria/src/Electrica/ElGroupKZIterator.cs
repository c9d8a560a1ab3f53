/*
 * Walks an electrical group network to compute short-circuit currents at each item. On the way
 * down, each item adds its device and cable resistances to the totals copied from its parent and
 * hands the sum to its children. It then computes its own currents and starts nested passes for
 * input feeders and for consumers that feed sub-feeders at a lower voltage. On the way back up, in
 * minimum mode each item keeps the child results with the smallest currents, adds arc resistance
 * to them and writes them to its feeder; otherwise it writes maximum and shock currents. The
 * shared parameters object sets the calculation mode, the heating handling and the choice of
 * minimum or maximum mode.
 */
using System;
using Galmeria.CAE;
using Galmeria.SCS;
using Galmeria.Acad;

namespace Galmeria.Electrica {
    internal class ElGroupKzIterator : ElGroupIterator
    {
        /// <summary>
        /// Shared settings passed unchanged to every nested iterator this one creates, so one pass
        /// keeps one mode throughout.
        /// </summary>
        private ElKzParameters _parameters;
        /// <summary>
        /// When set, CalculateThisKz uses LowerU1F and LowerU3F instead of the standard voltages;
        /// only CalculateKzShieldUnit sets it, on iterators for networks below a consumer with its
        /// own output voltage.
        /// </summary>
        private bool _useLowerU;
        private double _lowerU1F;
        private double _lowerU3F;

        public bool UseLowerU
        {
            get { return _useLowerU; }
            set { _useLowerU = value; }
        }
        public double LowerU1F
        {
            get { return _lowerU1F; }
            set { _lowerU1F = value; }
        }
        public double LowerU3F
        {
            get { return _lowerU3F; }
            set { _lowerU3F = value; }
        }

        public ElGroupKzIterator(ElKzParameters parameters)
        {
            _parameters = parameters;
        }

        /// <summary>
        /// Active resistance a device adds in series: zero when the item is not marked as a
        /// resistance, the feeder's own active resistance when the item object is a feeder, and 1.0
        /// for any other device.
        /// </summary>
        private static double GetActiveDeviceResistance(ElGroupDevice groupDev)
        {
            if (!groupDev.IsNetResistance)
            {
                return 0.0;
            }

            var fider = groupDev.ItemObject as CaeFider;
            if (fider != null)
            {
                return fider.FiderActiveResistance;
            }
            return 1.0;
        }

        /// <summary>
        /// Reactive counterpart of GetActiveDeviceResistance; non-feeder devices add no reactance
        /// here.
        /// </summary>
        private static double GetReactiveDeviceResistance(ElGroupDevice groupDev)
        {
            if (!groupDev.IsNetResistance)
            {
                return 0.0;
            }

            var fider = groupDev.ItemObject as CaeFider;
            if (fider != null)
            {
                return fider.FiderReactiveResistance;
            }
            return 0.0;
        }

        /// <summary>
        /// Runs on each item before its children: thisItem.CalcData arrives holding the totals
        /// copied from the parent, so adding to it accumulates resistance from the source down to
        /// this point.
        /// </summary>
        protected override void DoBefor(ElGroupNetItem thisItem, ElGroupNetItem prevItem)
        {
            ElWire wire = null;
            var xikz = thisItem.CalcData;
            // Arc resistance is cleared so the currents computed below exclude the arc; DoAfter
            // adds it back only for the chosen minimum results.
            xikz.Ikz_min_1.Rarc = 0;
            xikz.Ikz_min_2.Rarc = 0;
            xikz.Ikz_min_3.Rarc = 0;
            xikz.KzObject = thisItem;
            if (thisItem.IsNetResistance)
            {
                var groupDev = thisItem as ElGroupDevice;
                // A device with no previous item, such as a network root started by
                // CalculateKzShieldUnit with a null previous item, adds nothing, since its totals
                // are already seeded.
                if (groupDev != null && prevItem != null)
                {
                    double Ra = GetActiveDeviceResistance(groupDev);
                    double Rx = GetReactiveDeviceResistance(groupDev);
                    xikz.Znull += Ra;
                    xikz.Rkz_up += Ra;
                    xikz.Xkz_up += Rx;
                    xikz.Rkz_up_0 += Ra;
                    xikz.Xkz_up_0 += Rx;
                }

                var groupCable = thisItem as ElGroupCable;
                if (groupCable != null && groupCable.WireCable != null)
                {
                    wire = groupCable.WireCable;
                    double length = groupCable.CableLength;
                    double cablesNum = 1.0;
                    double cableTempKz = 1.0;
                    // Parallel duplicated cables divide resistance by their count. Example: 3
                    // cables of 0.1 ohm give 0.0333 ohm. Reactance Xkz_up is divided as well.
                    if(groupCable.IsWireDuplicateMode) {
                        cablesNum /= groupCable.CabelNumber;
                    }
                    // Only SIMPLE_CALC applies the heating factor CkzHeat, and only to the
                    // resistive terms; other modes keep the factor at 1.0 and reactances are never
                    // heated.
                    switch(_parameters.WireHeatMode) {
                        case ElWireHeatModeEnum.SIMPLE_CALC:
                            cableTempKz = _parameters.CkzHeat;
                            break;
                    }

                   
                    // Each total grows by the per-length value times length; for example R1 0.5
                    // per unit, length 20, factor 1.2 and two parallel cables add 0.5·20·1.2·0.5 =
                    // 6.0 to Rkz_up.
                    xikz.Znull += wire.Zr_Safe * length * cableTempKz * cablesNum;
                    xikz.Rkz_up += wire.R1_Safe * length * cableTempKz * cablesNum;
                    xikz.Xkz_up += wire.X1_Safe * length * cablesNum;
                    xikz.Rkz_up_0 += wire.R0_Safe * length * cableTempKz * cablesNum;
                    xikz.Xkz_up_0 += wire.X0_Safe * length * cablesNum;
                }
            }

            // Children receive a copy of the accumulated totals before this item's currents are
            // computed; a child under a cable also records that cable as InWire, which
            // CalcArcResistance later reads.
            foreach (ElGroupNetItem item in thisItem.Children)
            {
                if (wire != null)
                {
                    item.InWire = wire;
                }
                item.CalcData.SetResistanceFrom(thisItem.CalcData);
            }

            // The three Min slots start as this item's own result; DoAfter may replace them with a
            // child's result that has a smaller current.
            CalculateThisKz(thisItem.CalcData);
            thisItem.Min1KzData = thisItem.CalcData;
            thisItem.Min2KzData = thisItem.CalcData;
            thisItem.Min3KzData = thisItem.CalcData;


            // An input feeder starts a separate shell pass, seeded with the resistance accumulated
            // up to here.
            var fider1 = thisItem.ItemObject as CaeFider;
            if (fider1 != null && fider1.FiderType == FiderTypeEnum.INPUT_FIDER)
            {
                var iter = new ElShellKzIterator(_parameters);
                fider1.KzResistUp.SetResistanceFrom(thisItem.CalcData);
                iter.DoPass(fider1, null);
            }
            // Consumers with sub-feeders continue the calculation into their own networks at the
            // consumer's output voltage.
            if (thisItem.ItemObject is ISubFidersConsumerObject)
            {
                CalculateKzShieldUnit(thisItem.ItemObject as ISubFidersConsumerObject, thisItem.CalcData);
            }
        }

        /// <summary>
        /// Refers upstream resistance to the consumer's output voltage by the square of the voltage
        /// ratio, then runs a fresh iterator over each child feeder's network. Example: a
        /// DownVoltage of half the reference U gives factor 0.25, so 0.8 upstream becomes 0.2.
        /// Unlisted phase counts keep the single-phase reference voltage.
        /// </summary>
        private void CalculateKzShieldUnit(ISubFidersConsumerObject subFidersConsumer, ScsElKzResult scsElKzResult)
        {
            var childrenFiders = (subFidersConsumer as AcadObject).GetChildren<CaeFider>(typeof(CaeFider));
            var shUnitKz = new ScsElKzResult(scsElKzResult);
            double U = VoltageData.U220;
            switch (subFidersConsumer.PhaseCount)
            {
                case PhaseCountEnum.ONE:
                    U = VoltageData.U220;
                    break;
                case PhaseCountEnum.THREE:
                    U = VoltageData.U380;
                    break;
                default:
                    break;
            }
            double kz = (subFidersConsumer.DownVoltage * subFidersConsumer.DownVoltage) / (U*U);
            shUnitKz.Rkz_up *= kz;
            shUnitKz.Rkz_up_0 *= kz;
            shUnitKz.Xkz_up *= kz;
            shUnitKz.Xkz_up_0 *= kz;
            shUnitKz.Znull *= kz;

            // Each child feeder and its network root get the same scaled totals; the root then
            // starts its own pass with no previous item.
            foreach (var fider in childrenFiders)
            {
                fider.KzResistUp.SetResistanceFrom(shUnitKz);
                var thisRootItem = fider.FiderGroupNet.RootItem as ElGroupNetItem;
                if (thisRootItem != null)
                {
                    thisRootItem.CalcData.SetResistanceFrom(shUnitKz);
                    var iter = new ElGroupKzIterator(_parameters);
                    iter.UseLowerU = true;
                    switch (subFidersConsumer.PhaseCount)
                    {
                        case PhaseCountEnum.ONE:
                            // The lower voltages are set 5% above DownVoltage; for three phases
                            // the phase value is the line value divided by √3, so 400 gives 420
                            // line and about 242.5 phase.
                            iter.LowerU1F = subFidersConsumer.DownVoltage * 1.05;
                            iter.LowerU3F = subFidersConsumer.DownVoltage * 1.05;
                            break;
                        case PhaseCountEnum.THREE:
                            iter.LowerU1F = subFidersConsumer.DownVoltage * 1.05 / Math.Sqrt(3);
                            iter.LowerU3F = subFidersConsumer.DownVoltage * 1.05;
                            break;
                        default:
                            break;
                    }
                    iter.DoPass(thisRootItem, null);
                }
            }
        }

        /// <summary>
        /// Estimates arc resistance as 16·√ShortArc / Ikz^0.85 from the insulation of the wire
        /// feeding the item and the current. Returns 0.0 when there is no item, no wire or no
        /// positive insulation thickness. Example: insulation 1 gives thickness 2, below 5, so
        /// ShortArc is 8; with Ikz 1000 the result is 16·2.828/354.8 ≈ 0.128.
        /// </summary>
        private double CalcArcResistance(ElGroupNetItem item, ScsElKzCurrent scsElKzCurrent)
        {
            if (item == null)
            {
                return 0.0;
            }
            ElWire wire = item.InWire;
            if (wire == null)
            {
                return 0.0;
            }
            double thickness = wire.IsolationThickness * 2.0;
            if (thickness <= 0.0)
            {
                return 0.0;
            }
            double sh1 = Math.Pow(scsElKzCurrent.Ikz, 0.85);

            double ShortArc = thickness;
            if (thickness < 5.0)
            {
                ShortArc = 4.0 * thickness;
            }
            else if (thickness <= 50.0)
            {
                // Between 5 and 50, ShortArc is 20.4 raised to ln(thickness/2 · e^(−0.15·Zr/Zx)),
                // and a zero Zx drops the exponential factor; a thickness above 50 is used as it
                // is.
                double exp = 1.0;
                double Zr = scsElKzCurrent.Zr;
                double Zx = scsElKzCurrent.Zx;
                if (Zx != 0.0)
                {
                    exp = Math.Pow(Math.E, -0.15 * Zr/Zx);
                }
                double power = Math.Log((thickness /2 ) * exp);
                ShortArc = Math.Pow(20.4, power);
            }
            return 16.0* Math.Sqrt(ShortArc) / sh1;
        }

        /// <summary>
        /// Computes the peak current from the X/R ratio at 50 Hz: α = atan(X/R), tKz = X/(R·2π·50),
        /// tprk = (π/2+α)/(2π·50), K = 1 + sin α·e^(−tprk/tKz) and Ishock = √2·Ikz·K. Example: X =
        /// R gives α = π/4, tprk/tKz ≈ 2.356, K ≈ 1.067 and Ishock ≈ 1.51·Ikz. With R ≤ 0 the angle
        /// is π/2 and K is 2.
        /// </summary>
        public static void CalculateIShock(ScsElKzCurrent ikz, ScsElKzResult kzResult) {
            double tKz =  0.0;
            if(ikz.Zr > 0.0) {
                tKz = ikz.Zx / (ikz.Zr * 2.0 * Math.PI * 50);
            }
            double alfa = Math.PI / 2.0;
            if(ikz.Zr > 0.0) {
                alfa = Math.Atan(ikz.Zx / ikz.Zr);
            }
            double tprk = (1/(2.0*Math.PI*50.0))*(Math.PI/2.0+alfa);
            double expTerm = 1.0;
            if (tKz > 0.0) {
                expTerm = Math.Pow(2.718281828459045, -(tprk / tKz));
            }
            double Ktyernodelan = 1.0 + Math.Sin(alfa) * expTerm;

            kzResult.Ishock = Math.Sqrt(2.0) * ikz.Ikz * Ktyernodelan;
            kzResult.KShock = Ktyernodelan;
        }

        /// <summary>
        /// Computes this result's currents at the standard voltages, or at the lower pair when
        /// UseLowerU is set; a calculation mode other than the two handled leaves the result
        /// unchanged.
        /// </summary>
        public void CalculateThisKz(ScsElKzResult kzResult)
        {
            double U1F = VoltageData.U230;
            double U3F = VoltageData.U400;
            if (UseLowerU)
            {
                U1F = LowerU1F;
                U3F = LowerU3F;
            }

            switch (_parameters.KzCalcMode)
            {
                case KzCalcModeEnum.PHASE_NULL_MODE:
                    kzResult.CalculatePhaseNullIkz(_parameters.IsCalcMinMode, U1F, U3F);
                    break;
                case KzCalcModeEnum.GOST_MODE:
                    kzResult.CalculateGostIkz(_parameters.IsCalcMinMode, U1F, U3F);
                    break;
                default:
                    break;
            }
        }

        /// <summary>
        /// Reads each child's Min data, so the children must be finished before this item; for each
        /// fault type it keeps whichever result, its own or a child's, has the smallest current.
        /// </summary>
        protected override void DoAfter(ElGroupNetItem thisItem, ElGroupNetItem prevItem)
        {
            foreach (ElGroupNetItem item in thisItem.Children)
            {
                var fider = item.ItemObject as CaeFider;
                // Children that are protection devices are not compared, so faults behind them do
                // not lower this item's minimum.
                if (fider != null && fider.IsKzProtectionDevice)
                {//защитный аппарат
                    continue;
                }
                if (_parameters.IsCalcMinMode)
                {
                    if (thisItem.Min1KzData.Ikz_min_1.Ikz > item.Min1KzData.Ikz_min_1.Ikz)
                    {
                        thisItem.Min1KzData = item.Min1KzData;
                    }
                    if (thisItem.Min2KzData.Ikz_min_2.Ikz > item.Min2KzData.Ikz_min_2.Ikz)
                    {
                        thisItem.Min2KzData = item.Min2KzData;
                    }
                    if (thisItem.Min3KzData.Ikz_min_3.Ikz > item.Min3KzData.Ikz_min_3.Ikz)
                    {
                        thisItem.Min3KzData = item.Min3KzData;
                    }
                }
            }
            var fider1 = thisItem.ItemObject as CaeFider;
            if (fider1 != null)
            {
                if (_parameters.IsCalcMinMode)
                {
                    //--------------Дуга-----------------
                    thisItem.Min1KzData.Ikz_min_1.Rarc = CalcArcResistance(thisItem.Min1KzData.KzObject as ElGroupNetItem, thisItem.Min1KzData.Ikz_min_1);

                    thisItem.Min2KzData.Ikz_min_2.Rarc = CalcArcResistance(thisItem.Min2KzData.KzObject as ElGroupNetItem, thisItem.Min2KzData.Ikz_min_2);

                    thisItem.Min3KzData.Ikz_min_3.Rarc = CalcArcResistance(thisItem.Min3KzData.KzObject as ElGroupNetItem, thisItem.Min3KzData.Ikz_min_3);

                    // Arc resistance is stored on the chosen results first, then their owning
                    // items, which DoBefor recorded as KzObject, are recalculated so the minimum
                    // currents include the arc.
                    CalculateThisKz((thisItem.Min1KzData.KzObject as ElGroupNetItem).CalcData);
                    CalculateThisKz((thisItem.Min2KzData.KzObject as ElGroupNetItem).CalcData);
                    CalculateThisKz((thisItem.Min3KzData.KzObject as ElGroupNetItem).CalcData);

                    fider1.CalcResult.KzResult.Ikz_min_1.SetIkzFrom(thisItem.Min1KzData.Ikz_min_1);
                    fider1.CalcResult.KzResult.Ikz_min_2.SetIkzFrom(thisItem.Min2KzData.Ikz_min_2);
                    fider1.CalcResult.KzResult.Ikz_min_3.SetIkzFrom(thisItem.Min3KzData.Ikz_min_3);
                }
                else
                {
                    // In maximum mode the currents come straight from this item's own result, and
                    // the shock current uses the single- or three-phase value by phase count;
                    // other counts set no shock current.
                    fider1.CalcResult.KzResult.Ikz_max_1.SetIkzFrom(thisItem.CalcData.Ikz_max_1);
                    fider1.CalcResult.KzResult.Ikz_max_2.SetIkzFrom(thisItem.CalcData.Ikz_max_2);
                    fider1.CalcResult.KzResult.Ikz_max_3.SetIkzFrom(thisItem.CalcData.Ikz_max_3);
                    switch(fider1.PhaseCount) {
                        case PhaseCountEnum.ONE:
                            CalculateIShock(fider1.CalcResult.KzResult.Ikz_max_1, fider1.CalcResult.KzResult);
                            break;
                        case PhaseCountEnum.THREE:
                            CalculateIShock(fider1.CalcResult.KzResult.Ikz_max_3, fider1.CalcResult.KzResult);
                            break;
                    }
                }
                switch (fider1.PhaseCount)
                {
                    case PhaseCountEnum.ONE:
                        fider1.CalcResult.KzResult.PhaseCount = 1;
                        break;
                    case PhaseCountEnum.THREE:
                        fider1.CalcResult.KzResult.PhaseCount = 3;
                        break;
                    default:
                        break;
                }
                // The feeder is marked modified once, after all its results and its phase count
                // are written.
                fider1.Modify();
            }
        }
    }
}
