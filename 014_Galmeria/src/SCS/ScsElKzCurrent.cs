/*
 * Holds the short-circuit inputs for one point: positive- and zero-sequence resistance and
 * reactance, phase-zero loop impedance and arc resistance. It computes the short-circuit current
 * Ikz from them. Inputs arrive through the setters, SetResistanceFrom or SetIkzFrom. Each Calc
 * method then writes Zr, Zx and Ikz and sets IsZ. IsZ switches which read-only strings appear: the
 * loop impedance when true, or the R1, X1, R0 and X0 values when false. Rarc and Ikz strings are
 * always shown.
 */
using System;
using Galmeria.Acad;
using Galmeria.Electrica.Reports.ShellReport;
using Galmeria.Utils;
using System.Xaml;
using Galmeria.Electrica;
using Galmeria.Controls.UI;
using Galmeria.Reflection;

namespace Galmeria.SCS
{
    [UgoTypeAttribute(2045, Text = "ScsElKzCurrent",
        Version = ScsElKzCurrent.version, IsDo = true)]
    public class ScsElKzCurrent
    {
        /// <summary>
        /// Referenced by the UgoTypeAttribute on this class as its Version.
        /// </summary>
        public const int version = 2;

        double _Znull;
        double _rkz_up;
        double _xkz_up;

        double _rkz_up_0;
        double _xkz_up_0;
        double _Rarc;
        double _Ikz;
        bool _IsZ;

        object _Ikz_object;
        double _zr;
        double _zx;

        #region Расчеты ГОСТ Р50571.5.52-2011 приложение G
        /// <summary>
        /// Copies the five impedance inputs only, leaving Rarc, Ikz and IsZ as they were. Ikz
        /// therefore keeps its old value until a Calc method runs.
        /// </summary>
        public void SetResistanceFrom(ScsElKzResult result)
        {
            Znull = result.Znull;
            Rkz_up = result.Rkz_up;
            Rkz_up_0 = result.Rkz_up_0;

            Xkz_up = result.Xkz_up;
            Xkz_up_0 = result.Xkz_up_0;
        }

        [UgoPropertyAttribute]
        public double Znull
        {
            get { return _Znull; }
            set { _Znull = value; }
        }

        [Reflection.Property(Text = "Zфаза-ноль, мОм", Description = "Сопротивление петли фаза-ноль, мОм", ReadOnly = true)]
        [DynamicPropertyFilter("IsZ", "True")]
        public string Znull_str
        {
            // Rounded to two decimals and suffixed with the unit. The other *_str properties use
            // the same pattern.
            get { return Math.Round(_Znull, 2) + " (мОм)"; }
        }

        [UgoPropertyAttribute]
        public double Rkz_up
        {
            get { return _rkz_up; }
            set { _rkz_up = value; }
        }

        [DynamicPropertyFilter("IsZ", "False")]
        [Reflection.Property(Text = "R1", Description = "Активное сопротивление прямой посл.", ReadOnly = true)]
        public string Rkz_up_str
        {
            get { return Math.Round(_rkz_up, 2) + " (мОм)"; }
        }

        [UgoPropertyAttribute]
        public double Xkz_up
        {
            get { return _xkz_up; }
            set { _xkz_up = value; }
        }

        [DynamicPropertyFilter("IsZ", "False")]
        [Reflection.Property(Text = "X1", Description = "Реактивное сопротивление прямой посл.", ReadOnly = true)]
        public string Xkz_up_str
        {
            get { return Math.Round(_xkz_up, 2) + " (мОм)"; }
        }

        [UgoPropertyAttribute]
        public double Rkz_up_0
        {
            get { return _rkz_up_0; }
            set { _rkz_up_0 = value; }
        }
        [Reflection.Property(Text = "R0", Description = "Активное сопротивление нулевой посл.", ReadOnly = true)]
        [DynamicPropertyFilter("IsZ", "False")]
        public string Rkz_up_0_str
        {
            get { return Math.Round(_rkz_up_0, 2) + " (мОм)"; }
        }

        [UgoPropertyAttribute]
        public double Xkz_up_0
        {
            get { return _xkz_up_0; }
            set { _xkz_up_0 = value; }
        }

        [DynamicPropertyFilter("IsZ", "False")]
        [Reflection.Property(Text = "X0", Description = "Реактивное сопротивление нулевой посл.", ReadOnly = true)]
        public string Xkz_up_0_str
        {
            get { return Math.Round(_xkz_up_0, 2) + " (мОм)"; }
        }

        [UgoPropertyAttribute]
        public double Rarc
        {
            get { return _Rarc; }
            set { _Rarc = value; }
        }

        [Reflection.Property(Text = "Rдуги", Description = "Сопротивление дуги", ReadOnly = true)]
        public string Rarc_str
        {
            get { return Math.Round(_Rarc, 2) + " (мОм)"; }
        }

        [ElShellReportField(Text = "Iкз")]
        [UgoPropertyAttribute]
        public double Ikz
        {
            get { return _Ikz; }
            set { _Ikz = value; }
        }

        [Reflection.Property(Text = "Iкз", ReadOnly = true)]
        public string Ikz_str
        {
            get { return Math.Round(_Ikz, 2) + " (кА)"; }
        }

        [UgoPropertyAttribute(DefValue = false)]
        [Reflection.Property(Text = "IsZ", ReadOnly = true, Visible = false)]
        public bool IsZ
        {
            get { return _IsZ; }
            set { _IsZ = value; }
        }

        /// <summary>
        /// Single-phase fault: zr = 2R1 + R0 + 3Rarc and zx = 2X1 + X0, then Ikz = √3·U/|z|. For
        /// example, R1 = 1, R0 = 2, Rarc = 0, X1 = 1, X0 = 1 gives zr = 4, zx = 3, |z| = 5, so U =
        /// 400 gives Ikz ≈ 138.56.
        /// </summary>
        public void CalcGostOnePhaseIkz(double U)
        {
            _zr = 2 * Rkz_up + Rkz_up_0 + 3 * Rarc;
            _zx = 2 * Xkz_up + Xkz_up_0;

            double z = Math.Sqrt(_zr * _zr + _zx * _zx);
            // A zero impedance yields Ikz = 0 instead of the infinity or NaN a double division by
            // zero would give. The other methods apply the same guard.
            if (z == 0)
            {
                Ikz = 0;
            }
            else
            {
                Ikz = Math.Sqrt(3) * U / z;
            }
            _IsZ = false;
        }
        /// <summary>
        /// Two-phase fault: z = 2·√((R1 + Rarc)² + X1²) and Ikz = U/z. Zero-sequence values are not
        /// used.
        /// </summary>
        public void CalcGostTwoPhaseIkz(double U)
        {
            _zr = Rkz_up + Rarc;
            _zx = Xkz_up;

            double z = 2 * Math.Sqrt(_zr * _zr + _zx * _zx);
            if (z == 0)
            {
                Ikz = 0;
            }
            else
            {
                Ikz = U / z;
            }
            _IsZ = false;
        }

        /// <summary>
        /// Three-phase fault: z = √3·√((R1 + Rarc)² + X1²). For example, R1 = 3, Rarc = 1, X1 = 3
        /// gives z = √3·5 ≈ 8.66, so U = 400 gives Ikz ≈ 46.19. With voltage in volts and impedance
        /// in milliohms, the quotient is in kiloamperes, matching the label.
        /// </summary>
        public void CalcGostThreePhaseIkz(double U)
        {
            _zr = Rkz_up + Rarc;
            _zx = Xkz_up;

            double z = Math.Sqrt(3) * Math.Sqrt(_zr * _zr + _zx * _zx);
            if (z == 0) {
                Ikz = 0;
            }
            else {
                Ikz = U / z;
            }
            _IsZ = false;
        }

        /// <summary>
        /// Computes Zr and Zx as in the single-phase case but does not use them for the current.
        /// Ikz comes from the stored loop impedance: U/(Znull + Rarc), or 0 when Rkz_up is 0.
        /// Setting IsZ to true switches the display to Znull_str.
        /// </summary>
        public void CalcPhaseNull(double U)
        {
            _zr = 2 * Rkz_up + Rkz_up_0 + 3 * Rarc;
            _zx = 2 * Xkz_up + Xkz_up_0;

            if (Rkz_up == 0)
            {
                Ikz = 0;
            }
            else
            {
                Ikz = U / (Znull + Rarc);
            }

            _IsZ = true;
        }
        #endregion


        #region Отладка
        /// <summary>
        /// Copies every computed and input value, including Zr, Zx, Ikz and IsZ, so no
        /// recalculation is needed afterwards. Ikz_object is not copied.
        /// </summary>
        public void SetIkzFrom(ScsElKzCurrent kzCurrent)
        {
            Znull = kzCurrent.Znull;
            Rkz_up = kzCurrent.Rkz_up;
            Rkz_up_0 = kzCurrent.Rkz_up_0;

            Xkz_up = kzCurrent.Xkz_up;
            Xkz_up_0 = kzCurrent.Xkz_up_0;

            Zr = kzCurrent.Zr;
            Zx = kzCurrent.Zx;

            Rarc = kzCurrent.Rarc;
            Ikz = kzCurrent.Ikz;
            IsZ = kzCurrent.IsZ;
        }

        public object Ikz_object
        {
            get { return _Ikz_object; }
            set { _Ikz_object = value; }
        }

        /// <summary>
        /// Displays only the current, rounded to two decimals.
        /// </summary>
        public override string ToString()
        {
            return Math.Round(Ikz, 2) + " (кА)";
        }

        /// <summary>
        /// Holds the resistive part of the impedance from the last Calc method run, or a value
        /// copied by SetIkzFrom.
        /// </summary>
        public double Zr
        {
            get { return _zr; }
            set { _zr = value; }
        }

        public double Zx
        {
            get { return _zx; }
            set { _zx = value; }
        }
        #endregion
    }
}
