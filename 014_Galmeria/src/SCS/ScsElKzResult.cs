/*
 * Holds the short-circuit results for one point of a network. The five resistance and reactance
 * values feed six current objects, min and max for one, two and three phases. The Calculate
 * methods first copy this object's resistances into the chosen min or max set, then ask each
 * current object to compute its value, so the resistances must be filled before either method is
 * called. Shock current and coefficient are stored as given, with rounded string forms for
 * display. UgoProperty marks the values that are persisted; IsCalculated, the feeder currents and
 * KzObject carry no such mark.
 */
using System;
using System.Windows.Forms;
using Galmeria;
using Galmeria.CAE;
using Galmeria.Acad;
using Galmeria.Electrica.Reports.ShellReport;

namespace Galmeria.SCS
{
    [UgoType(2044,
             Text = "ScsElKzResult",
             Version = version, IsDo=true)]
    public class ScsElKzResult
    {
        /// <summary>
        /// Format version passed to the UgoType attribute.
        /// </summary>
        public const int version = 2;

        public ScsElKzResult()
        {
        }

        /// <summary>
        /// Copies only the resistances. The new instance still has fresh current objects, KShock 1,
        /// PhaseCount 3 and IsCalculated false.
        /// </summary>
        public ScsElKzResult(ScsElKzResult source)
        {
            SetResistanceFrom(source);
        }

        /// <summary>
        /// Copies the five resistance values and nothing else; the currents and the IsCalculated
        /// flag are left unchanged. A null source throws.
        /// </summary>
        public void SetResistanceFrom(ScsElKzResult source)
        {
            Znull = source.Znull;
            Rkz_up = source.Rkz_up;
            Xkz_up = source.Xkz_up;
            Rkz_up_0 = source.Rkz_up_0;
            Xkz_up_0 = source.Xkz_up_0;
        }

        double _Znull;
        [UgoProperty]
        public double Znull
        {
            get { return _Znull; }
            set { _Znull = value; }
        }

        double _rkz_up;
        [UgoProperty]
        public double Rkz_up
        {
            get { return _rkz_up; }
            set { _rkz_up = value; }
        }

        double _xkz_up;
        [UgoProperty]
        public double Xkz_up
        {
            get { return _xkz_up; }
            set { _xkz_up = value; }
        }

        double _rkz_up_0;
        [UgoProperty]
        public double Rkz_up_0
        {
            get { return _rkz_up_0; }
            set { _rkz_up_0 = value; }
        }

        double _xkz_up_0;
        [UgoProperty]
        public double Xkz_up_0
        {
            get { return _xkz_up_0; }
            set { _xkz_up_0 = value; }
        }

        /// <summary>
        /// Zeroes the resistances and marks the result as not calculated. The current objects keep
        /// their last computed values.
        /// </summary>
        public void ClearResistance()
        {
            Znull = 0;
            Rkz_up = 0;
            Xkz_up = 0;
            Rkz_up_0 = 0;
            Xkz_up_0 = 0;
            IsCalculated = false;
        }

        bool _isCalculated;
        public bool IsCalculated
        {
            get { return _isCalculated; }
            set { _isCalculated = value; }
        }

        /// <summary>
        /// Current objects are created eagerly, so the Calculate methods can use them without null
        /// checks. A setter can replace one with a shared instance.
        /// </summary>
        ScsElKzCurrent _Ikz_min_1 = new ScsElKzCurrent();
        [UgoProperty]
        [ElShellReportField(Text = "Iкз 1ф min")]
        [Galmeria.Reflection.Property(Text = "Iкз 1ф min", ReadOnly = true)]
        public ScsElKzCurrent Ikz_min_1
        {
            get { return _Ikz_min_1; }
            set { _Ikz_min_1 = value; }
        }

        ScsElKzCurrent _Ikz_max_1 = new ScsElKzCurrent();
        [UgoProperty]
        [ElShellReportField(Text = "Iкз 1ф max")]
        [Galmeria.Reflection.Property(Text = "Iкз 1ф max", ReadOnly = true)]
        public ScsElKzCurrent Ikz_max_1
        {
            get { return _Ikz_max_1; }
            set { _Ikz_max_1 = value; }
        }

        /// <summary>
        /// The two- and three-phase currents carry a DynamicPropertyFilter on PhaseCount with value
        /// "3"; the single-phase ones do not.
        /// </summary>
        ScsElKzCurrent _Ikz_min_2 = new ScsElKzCurrent();
        [UgoProperty]
        [ElShellReportField(Text = "Iкз 2ф min")]
        [Galmeria.Reflection.Property(Text = "Iкз 2ф min", ReadOnly = true)]
        [Galmeria.Reflection.DynamicPropertyFilter("PhaseCount", "3")]
        public ScsElKzCurrent Ikz_min_2
        {
            get { return _Ikz_min_2; }
            set { _Ikz_min_2 = value; }
        }

        ScsElKzCurrent _Ikz_max_2 = new ScsElKzCurrent();
        [UgoProperty]
        [ElShellReportField(Text = "Iкз 2ф max")]
        [Galmeria.Reflection.Property(Text = "Iкз 2ф max", ReadOnly = true)]
        [Galmeria.Reflection.DynamicPropertyFilter("PhaseCount", "3")]
        public ScsElKzCurrent Ikz_max_2
        {
            get { return _Ikz_max_2; }
            set { _Ikz_max_2 = value; }
        }

        ScsElKzCurrent _Ikz_min_3 = new ScsElKzCurrent();
        [UgoProperty]
        [ElShellReportField(Text = "Iкз 3ф min")]
        [Galmeria.Reflection.Property(Text = "Iкз 3ф min", ReadOnly = true)]
        [Galmeria.Reflection.DynamicPropertyFilter("PhaseCount", "3")]
        public ScsElKzCurrent Ikz_min_3
        {
            get { return _Ikz_min_3; }
            set { _Ikz_min_3 = value; }
        }

        ScsElKzCurrent _Ikz_max_3 = new ScsElKzCurrent();
        [UgoProperty]
        [ElShellReportField(Text = "Iкз 3ф max")]
        [Galmeria.Reflection.Property(Text = "Iкз 3ф max", ReadOnly = true)]
        [Galmeria.Reflection.DynamicPropertyFilter("PhaseCount", "3")]
        public ScsElKzCurrent Ikz_max_3
        {
            get { return _Ikz_max_3; }
            set { _Ikz_max_3 = value; }
        }

        /// <summary>
        /// Backing field for KShock, defaulting to 1.0.
        /// </summary>
        double _kShock = 1.0;

        /// <summary>
        /// Stored exactly as assigned; the formula in the label is not evaluated in this class.
        /// </summary>
        double _Ishock;
        [UgoProperty]
        [ElShellReportField(Text = "Iкз уд = Sqrt(2)*Iкз*Kуд")]
        public double Ishock
        {
            get
            {
                return _Ishock;
            }
            set
            {
                _Ishock = value;
            }
        }

        /// <summary>
        /// Rounds to two decimals with Math.Round, which uses banker's rounding: 12.3456 shows as
        /// "12.35 (кА)" and 1.125 as "1.12 (кА)".
        /// </summary>
        [Galmeria.Reflection.Property(Text = "Iкз уд = Sqrt(2)*Iкз*Kуд", Description = "Ударный ток", ReadOnly = true)]
        public string IShock_str
        {
            get
            {
                return Math.Round(_Ishock, 2) + " (кА)";
            }
        }

        [UgoProperty]
        [ElShellReportField(Text = "Kуд")]
        public double KShock
        {
            get
            {
                return _kShock;
            }
            set
            {
                _kShock = value;
            }
        }

        [Galmeria.Reflection.Property(Text = "Kуд", ReadOnly = true)]
        public string KShock_str
        {
            get
            {
                return Math.Round(_kShock, 2).ToString();
            }
        }

        /// <summary>
        /// Defaults to three phases.
        /// </summary>
        int _phaseCount = 3;
        [UgoProperty]
        [Galmeria.Reflection.Property(Text = "PhaseCount", Visible = false)]
        public int PhaseCount
        {
            get
            {
                return _phaseCount;
            }
            set
            {
                _phaseCount = value;
            }
        }

        /// <summary>
        /// isMin chooses which current set is refreshed; the other set keeps its old values. Each
        /// current receives the resistances before it calculates, because it computes from its own
        /// copy. All three calculations use U380.
        /// </summary>
        public void CalculateGostIkz(bool isMin, double U220, double U380)
        {
            if (isMin)
            {
                Ikz_min_1.SetResistanceFrom(this);
                Ikz_min_2.SetResistanceFrom(this);
                Ikz_min_3.SetResistanceFrom(this);

                Ikz_min_1.CalcGostOnePhaseIkz(U380);
                Ikz_min_2.CalcGostTwoPhaseIkz(U380);
                Ikz_min_3.CalcGostThreePhaseIkz(U380);
            }
            else
            {
                Ikz_max_1.SetResistanceFrom(this);
                Ikz_max_2.SetResistanceFrom(this);
                Ikz_max_3.SetResistanceFrom(this);

                Ikz_max_1.CalcGostOnePhaseIkz(U380);
                Ikz_max_2.CalcGostTwoPhaseIkz(U380);
                Ikz_max_3.CalcGostThreePhaseIkz(U380);
            }
        }

        /// <summary>
        /// Differs from CalculateGostIkz only in the single-phase current, which uses the
        /// phase-to-null calculation with U220. The two- and three-phase currents still use U380.
        /// </summary>
        public void CalculatePhaseNullIkz(bool isMin, double U220, double U380)
        {
            if (isMin)
            {
                Ikz_min_1.SetResistanceFrom(this);
                Ikz_min_2.SetResistanceFrom(this);
                Ikz_min_3.SetResistanceFrom(this);

                Ikz_min_1.CalcPhaseNull(U220);
                Ikz_min_2.CalcGostTwoPhaseIkz(U380);
                Ikz_min_3.CalcGostThreePhaseIkz(U380);
            }
            else
            {
                Ikz_max_1.SetResistanceFrom(this);
                Ikz_max_2.SetResistanceFrom(this);
                Ikz_max_3.SetResistanceFrom(this);

                Ikz_max_1.CalcPhaseNull(U220);
                Ikz_max_2.CalcGostTwoPhaseIkz(U380);
                Ikz_max_3.CalcGostThreePhaseIkz(U380);
            }
        }

        /// <summary>
        /// The feeder currents start null and are never created or filled in this class.
        /// </summary>
        ScsElKzCurrent _Ikz_min_1_fider;
        public ScsElKzCurrent Ikz_min_1_fider
        {
            get { return _Ikz_min_1_fider; }
            set { _Ikz_min_1_fider = value; }
        }

        ScsElKzCurrent _Ikz_min_2_fider;
        public ScsElKzCurrent Ikz_min_2_fider
        {
            get { return _Ikz_min_2_fider; }
            set { _Ikz_min_2_fider = value; }
        }

        ScsElKzCurrent _Ikz_min_3_fider;
        public ScsElKzCurrent Ikz_min_3_fider
        {
            get { return _Ikz_min_3_fider; }
            set { _Ikz_min_3_fider = value; }
        }

        /// <summary>
        /// Untyped reference that this class stores but never reads.
        /// </summary>
        object _kzObject;
        public object KzObject
        {
            get { return _kzObject; }
            set { _kzObject = value; }
        }

        public override string ToString()
        {
            return "Расчеты токов КЗ";
        }
    }

}
