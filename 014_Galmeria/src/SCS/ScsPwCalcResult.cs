/*
 * Holds one set of electrical calculation results and exposes it to the property grid and shell
 * reports. Values are kept either as DesignParameter objects, reached through double wrappers that
 * read Value and write DesignValue, or as plain doubles. Read-only companion properties round
 * these to two decimals for display under numbered categories, often as strings with units
 * appended. A few getters derive values: LeakI adds the phase leakages as vectors, DeltaU adds the
 * two voltage drops, CosPhi keeps the power factor in range, and both starting-current getters
 * never return less than the calculated current.
 */
using System;
using System.ComponentModel;
using Galmeria.Acad;
using Galmeria.Reflection;
using Galmeria.Electrica.Reports.ShellReport;

namespace Galmeria.SCS
{
    /// <summary>
    /// данные расчетов
    /// </summary>
    [UgoType(2043, Text = "PwCalcResult", Version = version, IsDo=true)]
    public class ScsPwCalcResult : IPwCalcResult
    {
        /// <summary>
        /// версия UGO
        /// </summary>
        public const int version = 4;
        /// <summary>
        /// Every DesignParameter field starts as new DesignParameter(2), so the wrapper properties
        /// find an instance from construction on.
        /// </summary>
        DesignParameter _pinst = new DesignParameter(2);
        DesignParameter _pcalc = new DesignParameter(2);
        DesignParameter _icalc = new DesignParameter(2);
        DesignParameter _cosPhi = new DesignParameter(2);
        DesignParameter _istart = new DesignParameter(2);
        DesignParameter _sa = new DesignParameter(2);
        DesignParameter _sb = new DesignParameter(2);
        DesignParameter _sc = new DesignParameter(2);
        /// <summary>
        /// Defaults are a distribution net, zero voltage drops and leakages, and a fresh KzResult
        /// instance.
        /// </summary>
        bool _isDistributionNet = true;
        double _upperDeltaU = 0.0d;
        ScsElKzResult _kzResult = new ScsElKzResult();
        double _leakIa = 0;
        double _leakIb = 0;
        double _leakIc = 0;
        double _fiderDeltaU = 0.0;
        double _phaseDisbalance = 0.0;
        /// <summary>
        /// _istartNormal backs IstartNormal, which raises the value it returns on read without
        /// changing this field.
        /// </summary>
        double _istartNormal = 0.0d;

        #region Public props

        /// <summary>
        /// UpperDeltaU is the upper part of the voltage drop; DeltaU adds it to FiderDeltaU.
        /// </summary>
        [UgoProperty()]
        [ElShellReportField(Text = "∆U верхнее, %")]
        public double UpperDeltaU
        {
            get { return _upperDeltaU; }
            set { _upperDeltaU = value; }
        }

        [PropertyOrder(201)]
        [PropertyAttribute(Text = "∆U верхнее, %", Category = "2. Падение напряжения", ReadOnly = true)]
        public  String UpperDeltaUPrp
        {
            get
            {
                // The value is rounded to two decimals and then gets a percent sign, so 1.236
                // shows as "1.24 %".
                return  String.Format("{0} %", Math.Round( UpperDeltaU,2));
            }
        }

        /// <summary>
        /// LeakIa, LeakIb and LeakIc are the raw per-phase leakages that LeakI combines.
        /// </summary>
        [UgoProperty()]
        public double LeakIa
        {
            get { return _leakIa; }
            set { _leakIa = value; }
        }

        [UgoProperty()]
        public double LeakIb
        {
            get { return _leakIb; }
            set { _leakIb = value; }
        }

        [UgoProperty()]
        public double LeakIc
        {
            get { return _leakIc; }
            set { _leakIc = value; }
        }

         [ElShellReportField(Text = "Iутечки, мА")]
        public double LeakI
        {
            get 
            {
                // Each phase leakage becomes a vector along X. B and C are turned about Z by
                // CadMath.PI23 and CadMath.PI43, but only when they are positive, and the result
                // is the length of the sum. With Ia 5 and the other two at 0 the result is 5; zero
                // or negative values stay on the X axis, so Ia 5 with Ib -3 gives 2.
                Point3d Ia, Ib, Ic;
                Ia = new Point3d(_leakIa, 0, 0);
                Ib = new Point3d(_leakIb, 0, 0);
                Ic = new Point3d(_leakIc, 0, 0);
                if (_leakIb > 0)
                    Ib = Ib.RotateBy(CadMath.PI23, new Point3d(0,0,1));
                if (_leakIc > 0)
                    Ic = Ic.RotateBy(CadMath.PI43, new Point3d(0, 0, 1));

                return (Ia + Ib + Ic).Length();

            }
        }

        [PropertyOrder(110)]
        [PropertyAttribute(Text = "Iутечки, мА", Category = "1. Расчетные величины", ReadOnly = true)]
        public String LeakIStr
        {
            get
            {
                // Shows LeakI rounded to two decimals with the mA unit.
                return String.Format("{0} мА", Math.Round( LeakI,2));
            }
        }

        [UgoProperty()]
        [ElShellReportField(Text = "∆U нижнее, %")]
        public double FiderDeltaU
        {
            get { return _fiderDeltaU; }
            set
            {
                _fiderDeltaU = value;

            }
        }


        [PropertyOrder(202)]
        [PropertyAttribute(Text = "∆U нижнее, %", Category = "2. Падение напряжения", ReadOnly = true)]
        public String FiderDeltaUPrp
        {
            get
            {
                return  String.Format("{0} %", Math.Round( FiderDeltaU,2));
            }
        }

        [ElShellReportField(Text = "∆U суммарное, %")]
        public double DeltaU
        {
            // The total drop is the plain sum: UpperDeltaU 1.2 and FiderDeltaU 2.35 give 3.55,
            // which DeltaUPrp shows as "3.55 %".
            get { return UpperDeltaU + FiderDeltaU; }
        }

        [PropertyOrder(203)]
        [PropertyAttribute(Text = "∆U суммарное, %", Category = "2. Падение напряжения", ReadOnly = true)]

        public String DeltaUPrp
        {
            get
            {
                return  String.Format("{0} %", Math.Round(DeltaU,2));
            }
        }

        [UgoProperty()]
        [PropertyAttribute(Text = "Pуст, кВт", Category = "1. Расчетные величины")]
        [PropertyOrder(100)]
        [ElShellReportField(Text = "Pуст, кВт")]
        public DesignParameter PinstDp
        {
            get { return _pinst; }
            set
            {
                // Each DesignParameter setter writes ValueRound 2 onto the incoming object before
                // storing it. This changes the caller's instance, and every stored parameter keeps
                // the same ValueRound.
                value.ValueRound = 2;
                _pinst = value;
            }
        }

        [PropertyAttribute(Text = "Pрасч, кВт", Category = "1. Расчетные величины")]
        [ElShellReportField(Text = "Pрасч, кВт")]
        [PropertyOrder(101)]
        [UgoProperty()]
        public DesignParameter PcalcDp
        {
            get
            {
                return _pcalc;
            }
            set
            {
                value.ValueRound = 2;
                _pcalc = value;
            }
        }

        [PropertyAttribute(Text = "Iрасч, А", Category = "1. Расчетные величины")]
        [ElShellReportField(Text = "Iрасч, А")]
        [PropertyOrder(102)]
        [UgoProperty()]
        public DesignParameter IcalcDp
        {
            get { return _icalc; }
            set
            {
                value.ValueRound = 2;
                _icalc = value;
            }
        }

        [ElShellReportField(Text = "Коэф мощности")]
        [PropertyAttribute(Text = "Коэф мощности", Category = "1. Расчетные величины")]
        [UgoProperty()]
        [PropertyOrder(104)]
        public DesignParameter cosPhiDp
        {
            get { return _cosPhi; }
            set
            {
                value.ValueRound = 2;
                _cosPhi = value;
            }
        }

        [PropertyOrder(103)]
        [UgoProperty()]
        [ElShellReportField(Text = "Iпуск, А")]
        [PropertyAttribute(Text = "Iпуск, А", Category = "1. Расчетные величины")]
        public DesignParameter IstartDp
        {
            get 
            {
                // Reading raises the stored starting current. If its DesignValue is below the
                // Value of the calculated current, it is overwritten and the change persists. For
                // example, Icalc 12 and a design value of 10 leave 12 after any read, including
                // reads through Istart.
                if (_istart.DesignValue < _icalc.Value)
                    _istart.DesignValue = _icalc.Value;

                return _istart; 
            }
            set
            {
                value.ValueRound = 2;
                _istart = value;
            }
        }
        /// <summary>
        /// Коэф неравномерности загрузки фаз
        /// </summary>
        [UgoProperty()]
        [ElShellReportField(Text = "Разн. загрузки фаз, %")]
        public double PhaseDisbalance
        {
            get
            {
                return _phaseDisbalance;
            }
            set
            {
                _phaseDisbalance = value;
            }
        }

        [PropertyAttribute(Text = "Разн. загрузки фаз, %", Category = "1. Расчетные величины", ReadOnly = true)]
        [PropertyOrder(104)]
        public String PhaseDisbalancePrp
        {
            get
            {
                // The value is rounded, then turned to text with ToString under the current
                // culture, so the decimal separator follows that culture before " %" is appended.
                return Math.Round(_phaseDisbalance,2).ToString()+" %";
            }
        }
      

        /// <summary>
        /// The per-phase loads A, B and C follow the same DesignParameter pattern as PinstDp, and
        /// each has its double wrapper further down.
        /// </summary>
        [PropertyOrder(105)]
        [ElShellReportField(Text = "Нагрузка А, Ia")]
        [UgoProperty()]
        [PropertyAttribute(Text = "Нагрузка А, Ia", Category = "1. Расчетные величины")]
        public DesignParameter SaDp
        {
            get { return _sa; }
            set
            {
                value.ValueRound = 2;
                _sa = value;
            }
        }

        [PropertyOrder(106)]
        [ElShellReportField(Text = "Нагрузка B, Ib")]
        [PropertyAttribute(Text = "Нагрузка B, Ib", Category = "1. Расчетные величины")]
        [UgoProperty()]
        public DesignParameter SbDp
        {
            get { return _sb; }
            set
            {
                value.ValueRound = 2;
                _sb = value;
            }
        }

        [PropertyAttribute(Text = "Нагрузка C, Ic", Category = "1. Расчетные величины")]
        [PropertyOrder(107)]
        [ElShellReportField(Text = "Нагрузка C, Ic")]
        [UgoProperty()]
        public DesignParameter ScDp
        {
            get { return _sc; }
            set
            {
                value.ValueRound = 2;
                _sc = value;
            }
        }

        public double Pinst
        {
            // Reads go through Value and writes through DesignValue; Pcalc, Icalc, CosPhi, Istart,
            // Sa, Sb and Sc use the same split.
            get { return PinstDp.Value; }
            set { PinstDp.DesignValue = value; }
        }

        public double Pcalc
        {
            get { return PcalcDp.Value; }
            set { PcalcDp.DesignValue = value; }
        }

        public double Icalc
        {
            get { return IcalcDp.Value; }
            set { IcalcDp.DesignValue = value; }
        }

        public double CosPhi
        {
            get 
            {
                // Values outside the range above 0 up to 1 fall back to 1.0, and the stored
                // parameter is not changed. So 0 or -0.3 give 1.0, 1.2 gives 1.0, and 0.85 stays
                // 0.85.
                double _value = cosPhiDp.Value;
                if (_value <= 0)
                    return 1.0d;

                if (_value > 1)
                    return 1.0d;

                return _value;
            }
            // The setter stores the value unchecked; the range rule applies only on read.
            set { cosPhiDp.DesignValue = value; }
        }


        public double Istart
        {
            // Istart reads through IstartDp and so triggers that getter's write-back.
            get { return IstartDp.Value; }
            set { IstartDp.DesignValue = value; }
        }

        public double Sa
        {
            get { return SaDp.Value; }
            set { SaDp.DesignValue = value; }
        }

        public double Sb
        {
            get { return SbDp.Value; }
            set { SbDp.DesignValue = value; }
        }

        public double Sc
        {
            get { return ScDp.Value; }
            set { ScDp.DesignValue = value; }
        }

        [UgoProperty()]
        public bool IsDistributionNet
        {
            get { return _isDistributionNet; }
            set { _isDistributionNet = value; }
        }

        /// <summary>
        /// результат расчета токов кз
        /// </summary>
        [UgoProperty()]
        [PropertyOrder(300)]
        [PropertyAttribute(Text = "Токи КЗ", Category = "3. Токи КЗ")]
        [ElShellReportField(Text = "Токи КЗ")]
        public ScsElKzResult KzResult
        {
            // KzResult starts as a new instance, and the setter stores whatever instance it is
            // given.
            get{return _kzResult;}
            set{ _kzResult = value;}
        }

        #region Нормальный режим

        /// <summary>
        /// установленная мощность
        /// </summary>
        [UgoProperty]
        public double PinstNormal
        {
            // The normal-mode values are plain auto-properties that default to 0. IstartNormal is
            // the only one adjusted on read.
            get;
            set;
        }

        [PropertyOrder(400)]
        [PropertyAttribute(Text = "Pуст, кВт", Category = "4. Расчетные величины (нормальный режим)", ReadOnly = true)]
        [ElShellReportField(Text = "Pуст, кВт (нормальный режим)")]
        public double PinstNormalPrp
        {
            // Normal-mode display properties return rounded doubles rather than formatted strings,
            // so no unit is appended.
            get { return Math.Round(PinstNormal,2); }
        }


        /// <summary>
        /// расчетная мощность
        /// </summary>
        [UgoProperty]
        public double PcalcNormal
        {
            get;
            set;
        }

        [PropertyOrder(401)]
        [PropertyAttribute(Text = "Pрасч, кВт", Category = "4. Расчетные величины (нормальный режим)", ReadOnly = true)]
        [ElShellReportField(Text = "Pрасч, кВт (нормальный режим)")]
        public double PcalcNormalPrp
        {
            get { return Math.Round(PcalcNormal,2); }
        }

        /// <summary>
        /// расчетный ток
        /// </summary>
        [UgoProperty]
        public double IcalcNormal
        {
            get;
            set;
        }

        [PropertyOrder(402)]
        [PropertyAttribute(Text = "Iрасч, A", Category = "4. Расчетные величины (нормальный режим)", ReadOnly = true)]
        [ElShellReportField(Text = "Iрасч, A (нормальный режим)")]
        public double ICalcNormalPrp
        {
            get { return Math.Round(IcalcNormal,2); }
        }

        /// <summary>
        /// коэф мощности
        /// </summary>
        [UgoProperty]
        public double CosPhiNormal
        {
            get;
            set;
        }
        [PropertyOrder(403)]
        [PropertyAttribute(Text = "Коэф мощности", Category = "4. Расчетные величины (нормальный режим)", ReadOnly = true)]
        [ElShellReportField(Text = "Коэф мощности (нормальный режим)")]
        public double CosPhiNormalPrp
        {
            get { return Math.Round(CosPhiNormal,2); }
        }


        /// <summary>
        /// ток запуска
        /// </summary>
        [UgoProperty]
        public double IstartNormal
        {
            get
            {
                // Returns the larger of the stored starting current and IcalcNormal without
                // writing back, unlike IstartDp. A stored 8 with IcalcNormal 10 reads as 10 while
                // the field stays 8.
                if (_istartNormal < IcalcNormal)
                    return IcalcNormal;

                return _istartNormal;
            }
            set
            {
                _istartNormal = value;
            }
        }

        [PropertyOrder(404)]
        [PropertyAttribute(Text = "Iпуск, А", Category = "4. Расчетные величины (нормальный режим)", ReadOnly = true)]
        [ElShellReportField(Text = "Iпуск, А (нормальный режим)")]
        public double IstartNormalPrp
        {
            // Rounds the already raised value, so the display never shows less than IcalcNormal
            // rounded.
            get { return Math.Round( IstartNormal,2); }
        }

        [UgoProperty]
        public double SaNormal
        {
            get;
            set;
        }

        [PropertyOrder(405)]
        [PropertyAttribute(Text = "Нагрузка А, Ia", Category = "4. Расчетные величины (нормальный режим)", ReadOnly = true)]
        [ElShellReportField(Text = "Нагрузка А, Ia (нормальный режим)")]
        public double SaNormalPrp
        {
            get { return Math.Round(SaNormal,2); }
        }

        [UgoProperty]
        public double SbNormal
        {
            get;
            set;
        }

        [PropertyOrder(406)]
        [PropertyAttribute(Text = "Нагрузка B, Ib", Category = "4. Расчетные величины (нормальный режим)", ReadOnly = true)]
        [ElShellReportField(Text = "Нагрузка B, Ib (нормальный режим)")]
        public double SbNormalPrp
        {
            get { return Math.Round(SbNormal,2); }
        }

        [UgoProperty]
        public double ScNormal
        {
            get;
            set;
        }

        [PropertyOrder(407)]
        [PropertyAttribute(Text = "Нагрузка C, Ic", Category = "4. Расчетные величины (нормальный режим)", ReadOnly = true)]
        [ElShellReportField(Text = "Нагрузка C, Ic (нормальный режим)")]
        public double ScNormalPrp
        {
            get { return Math.Round(ScNormal,2); }
        }


        [UgoProperty]
        public double PhaseDisbalanceNormal
        {
            get;
            set;
        }

        [PropertyOrder(408)]
        [PropertyAttribute(Text = "Разн. загрузки фаз, %", Category = "4. Расчетные величины (нормальный режим)", ReadOnly = true)]
        [ElShellReportField(Text = "Разн. загрузки фаз, % (нормальный режим)")]
        public double PhaseDisbalanceNormalPrp
        {
            get { return Math.Round(PhaseDisbalanceNormal,2); }
        }



        #endregion

        #endregion

        #region Helper

        public override string ToString()
        {
            // The object always converts to text as this fixed label, whatever values it holds.
            return "Данные расчетов";
        }

        #endregion
    }
}
