/*
 * Holds and computes electrical load results for a consumer group or distribution device. PcResult
 * is a tree node, and CaePcData is the root node: it also holds the supply object, an optional
 * distribution child and the largest consumer. Powers are first summed per phase and for
 * three-phase loads, either from ConsumerData items or from lower PcResult nodes. They are then
 * scaled by the demand factor Kc and turned into Pcalc, Qcalc, CosPhi and Icalc. Calculations that
 * do not return early finish in RecalcPowerByPhaseDisbalance, which derives the worst-phase
 * variants and the imbalance percentage that the *Result and *Prp properties use to choose what
 * they show. Accumulation adds to the current field values rather than replacing them, so running
 * it twice on one node doubles the sums.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data.Common;
using System.Linq;
using Galmeria.Common;
using Galmeria.CAE;
using Galmeria.Et;
using Galmeria.Reflection;
using Galmeria.Studio.Tree;
using Galmeria.Electrica;
using Galmeria.Platform;
using Galmeria.ObjectLib.WireCommon;

namespace Galmeria.Electrica.Calc
{
	/// <summary>
	/// Результат расчета мощности потребителя или распределительного устройства
	/// </summary>
	public class PcResult : EtPowerCalcItem
	{
		public PcResult()
		{
		}
		/// <summary>
		/// Использовать пониженное напряжение при расчете
		/// </summary>
		private bool _isLowerU = false;
		/// <summary>
		/// When true, the per-phase current properties divide by LowerU1F instead of
		/// VoltageData.OnePhaseVoltage.
		/// </summary>
		public bool UseLowerU
		{
			get { return _isLowerU; }
			set { _isLowerU = value; }
		}
		private double _lowerU1F = 0;
		public double LowerU1F
		{
			get { return _lowerU1F; }
			set { _lowerU1F = value; }
		}
		private double _lowerU3F = 0;
		public double LowerU3F
		{
			get { return _lowerU3F; }
			set { _lowerU3F = value; }
		}

		#region Данные расчета 3ф потребителя/схемы

		private double _Pinst = 0;
		/// <summary>
		/// Pуст
		/// </summary>
		public double Pinst
		{
			get { return _Pinst; }
			set { _Pinst = value; }
		}
		/// <summary>
		/// Pуст
		/// </summary>
		[PropertyOrder(100)]
		[Property(Text = "Pуст", Category = "Расчетные параметры", Description = "Установленная мощность", ReadOnly = true)]
		public string PinstPrp
		{
			get
			{
				// Rounds to two decimals and formats with the current culture, so 12.3456 shows as
				// "12.35 кВт" or "12,35 кВт".
				return string.Format("{0} кВт", Math.Round(Pinst, 2));
			}
		}

		private double _Pcalc = 0;
		/// <summary>
		/// Pрасчетная
		/// </summary>
		public double Pcalc
		{
			get { return _Pcalc; }
			set { _Pcalc = value; }
		}
		/// <summary>
		/// Pрасч
		/// </summary>
		[PropertyOrder(101)]
		[Property(Text = "Pрасч", Category = "Расчетные параметры", Description = "Расчетная мощность", ReadOnly = true)]
		public string PcalcPrp
		{
			get
			{
				// Shows PcalcResult rather than Pcalc, so the displayed value follows the same
				// imbalance choice as the other result properties.
				return string.Format("{0} кВт", Math.Round(PcalcResult, 2));
			}
		}

		private double _Pcalc_phase = 0;
		public double PcalcPhase
		{
			get { return _Pcalc_phase; }
			set { _Pcalc_phase = value; }
		}
		/// <summary>
		/// Returns the balanced total when the imbalance is below VoltageData.MaxPhaseDisbalance,
		/// otherwise the worst-phase value. A value exactly at the threshold selects the phase
		/// variant; the Q, I, CosPhi and TgPhi results use the same rule.
		/// </summary>
		public double PcalcResult
		{
			get
			{
				if (PhaseDisbalance < VoltageData.MaxPhaseDisbalance)
				{
					return Pcalc;
				}
				else
				{
					return PcalcPhase;
				}
			}
		}

		private double _Qcalc = 0;
		/// <summary>
		/// Qрасчетная
		/// </summary>
		public double Qcalc
		{
			get { return _Qcalc; }
			set { _Qcalc = value; }
		}
		/// <summary>
		/// Qрасчетная
		/// </summary>
		[PropertyOrder(103)]
		[Property(Text = "Qрасч", Category = "Расчетные параметры", Description = "Расчетная реактивная мощность", ReadOnly = true)]
		public string QcalcPrp
		{
			get
			{
				return string.Format("{0} кВт", Math.Round(QcalcResult, 2));
			}
		}

		private double _Qcalc_phase = 0;
		public double QcalcPhase
		{
			get { return _Qcalc_phase; }
			set { _Qcalc_phase = value; }
		}
		public double QcalcResult
		{
			get
			{
				if (PhaseDisbalance < VoltageData.MaxPhaseDisbalance)
				{
					return Qcalc;
				}
				else
				{
					return QcalcPhase;
				}
			}
		}

		private double _Icalc = 0;
		/// <summary>
		/// Iрасчетный
		/// </summary>
		public double Icalc
		{
			get { return _Icalc; }
			set { _Icalc = value; }
		}
		/// <summary>
		/// Iрасчетный
		/// </summary>
		[Property(Text = "Iрасч", Category = "Расчетные параметры", Description = "Расчетный ток", ReadOnly = true)]
		[PropertyOrder(105)]
		public string IcalcPrp
		{
			get
			{
				return string.Format("{0} A", Math.Round(IcalcResult, 2));
			}
		}

		private double _Icalc_phase = 0;
		public double IcalcPhase
		{
			get { return _Icalc_phase; }
			set { _Icalc_phase = value; }
		}
		[PropertyOrder(105)]
		[Property(Text = "Iрасч. макс. фазы", Category = "Расчетные параметры", Description = "Расчетная мощность", ReadOnly = true)]
		public string IcalcPhasePrp
		{
			get
			{
				return string.Format("{0} А", Math.Round(IcalcPhase, 2));
			}
		}
		public double IcalcResult
		{
			get
			{
				if (PhaseDisbalance < VoltageData.MaxPhaseDisbalance)
				{
					return Icalc;
				}
				else
				{
					return IcalcPhase;
				}
			}
		}

		/// <summary>
		/// Starts at 1, so TgPhi is 0 until a calculation sets it.
		/// </summary>
		private double _CosPhi = 1;
		/// <summary>
		/// CosPhi
		/// </summary>
		public double CosPhi
		{
			get { return _CosPhi; }
			set { _CosPhi = value; }
		}

		private double _CosPhiPhase = 1;
		public double CosPhiPhase
		{
			get { return _CosPhiPhase; }
			set { _CosPhiPhase = value; }
		}
		/// <summary>
		/// CosPhi
		/// </summary>
		[PropertyOrder(106)]
		[Property(Text = "CosPhi", Category = "Расчетные параметры", Description = "Коэфф. мощности (cos)", ReadOnly = true)]
		public string CosPhiPrp
		{
			get
			{
				return string.Format("{0}", Math.Round(CosPhiResult, 2));
			}
		}

		public double CosPhiResult
		{
			get
			{
				if (PhaseDisbalance < VoltageData.MaxPhaseDisbalance)
				{
					return CosPhi;
				}
				else
				{
					return CosPhiPhase;
				}
			}
		}


		/// <summary>
		/// TgPhi
		/// </summary>
		public double TgPhi
		{
			get
			{
				// A zero or negative cosine yields 0 instead of dividing by zero.
				if (CosPhi <= 0)
				{
					return 0;
				}
				else
				{
					// tan = sin/cos with sin = sqrt(1 - cos²); for example, cos 0.8 gives 0.6 /
					// 0.8 = 0.75.
					return Math.Sqrt(1.0 - CosPhi * CosPhi) / CosPhi;
				}
			}
		}

		public double TgPhiPhase
		{
			get
			{
				if (CosPhiPhase <= 0)
				{
					return 0;
				}
				else
				{
					return Math.Sqrt(1.0 - CosPhiPhase * CosPhiPhase) / CosPhiPhase;
				}
			}
		}
		/// <summary>
		/// TgPhi
		/// </summary>
		[Property(Text = "TgPhi", Category = "Расчетные параметры", Description = "Tg коэфф. мощности (tg)", ReadOnly = true)]
		[PropertyOrder(107)]
		public string TgPhiPrp
		{
			get
			{
				return string.Format("{0}", Math.Round(TgPhiResult, 2));
			}
		}
		public double TgPhiResult
		{
			get
			{
				if (PhaseDisbalance < VoltageData.MaxPhaseDisbalance)
				{
					return TgPhi;
				}
				else
				{
					return TgPhiPhase;
				}
			}
		}

		/// <summary>
		/// Demand/simultaneity factor; the default of 1 means no reduction until Calculate or an
		/// accumulation sets it.
		/// </summary>
		private double _Kc = 1;
		public double Kc
		{
			get { return _Kc; }
			set { _Kc = value; }
		}
		/// <summary>
		/// Кс/Ко
		/// </summary>
		[Property(Text = "Кс/Ко", Category = "Расчетные параметры", Description = "Коэффициент спроса/одновременности", ReadOnly = true)]
		[PropertyOrder(108)]
		public string KcPrp
		{
			get
			{
				return string.Format("{0}", Math.Round(Kc, 2));
			}
		}

		#endregion

		#region Результаты расчета потребителей и распределительных устройств по фазам

		/// <summary>
		/// Percentage difference between the most and least loaded phase, set by RecalcDisbalance;
		/// 0 for single-phase lines.
		/// </summary>
		private double _phaseDisbalance;
		/// <summary>
		/// Разность нагрузок по фазам 
		/// </summary>
		public double PhaseDisbalance
		{
			get { return _phaseDisbalance; }
			set { _phaseDisbalance = value; }
		}
		public ElPhaseEnum MaxPhase
		{
			get
			{
				// Compares the computed phase currents. Ties go to A first, then B, so equal loads
				// report A.
				if (PhaseAPrp >= PhaseBPrp
					&& PhaseAPrp >= PhaseCPrp)
				{
					return ElPhaseEnum.A;
				}
				if (PhaseBPrp >= PhaseCPrp)
				{
					return ElPhaseEnum.B;
				}
				return ElPhaseEnum.C;
			}
		}

		/// <summary>
		/// Разность нагрузок по фазам (%)
		/// </summary>
		[PropertyOrder(108)]
		[Property(Text = "Разн. нагрузок по фазам (%)", Category = "Расчетные параметры", Description = "Разность нагрузок по фазам (%)", ReadOnly = true)]
		public double PhaseDisbalancePrp
		{
			get
			{
				return Math.Round(_phaseDisbalance, 2);
			}
		}

		/// <summary>
		/// Ток фазы A
		/// </summary>
		[Property(Text = "Фаза А, Iа", Category = "Расчетные параметры", Description = "Нагрузка на фазе A", ReadOnly = true)]
		[PropertyOrder(109)]
		public double PhaseAPrp
		{
			get
			{
				// Phase A carries one third of the three-phase load plus its own single-phase
				// load, with one third of the compensation subtracted from Q. Example: Pabc 9, Pa
				// 2, Qabc 3, Qa 0, no compensation gives P 5, Q 1, S 5.099 kVA, and 5099 / 230 V =
				// 22.17 A.
				double atomPCalc = Pabc / 3.0 + Pa;
				double atomQCalc = Qabc / 3.0 + Qa - QabcComp / 3.0;
				double atomS = Math.Sqrt(atomPCalc * atomPCalc + atomQCalc * atomQCalc);
				double atomU = VoltageData.OnePhaseVoltage;
				if (UseLowerU)
				{
					atomU = LowerU1F;
				}
				// Powers are in kW, so multiplying by 1000 gives watts and the result is in
				// amperes.
				double atomI = atomS * 1000.0 / atomU;
				return Math.Round(atomI, 2);
			}
		}

		/// <summary>
		/// Ток фазы B
		/// </summary>
		[PropertyOrder(110)]
		[Property(Text = "Фаза B, Ib", Category = "Расчетные параметры", Description = "Нагрузка на фазе B", ReadOnly = true)]
		public double PhaseBPrp
		{
			get
			{
				double atomPCalc = Pabc / 3.0 + Pb;
				double atomQCalc = Qabc / 3.0 + Qb - QabcComp / 3.0;
				double atomS = Math.Sqrt(atomPCalc * atomPCalc + atomQCalc * atomQCalc);
				double atomU = VoltageData.OnePhaseVoltage;
				if (UseLowerU)
				{
					atomU = LowerU1F;
				}
				double atomI = atomS * 1000.0 / atomU;
				return Math.Round(atomI, 2);
			}
		}

		/// <summary>
		/// Ток фазы C
		/// </summary>
		[PropertyOrder(111)]
		[Property(Text = "Фаза C, Ic", Category = "Расчетные параметры", Description = "Нагрузка на фазе C", ReadOnly = true)]
		public double PhaseCPrp
		{
			get
			{
				double atomPCalc = Pabc / 3.0 + Pc;
				double atomQCalc = Qabc / 3.0 + Qc - QabcComp / 3.0;
				double atomS = Math.Sqrt(atomPCalc * atomPCalc + atomQCalc * atomQCalc);
				double atomU = VoltageData.OnePhaseVoltage;
				if (UseLowerU)
				{
					atomU = LowerU1F;
				}
				double atomI = atomS * 1000.0 / atomU;
				return Math.Round(atomI, 2);
			}
		}
		#endregion

		#region Данные для суммирования результатов расчета для линий

		/// <summary>
		/// The *_inst fields sum nominal power before efficiency and Kc; they feed Pinst and the Kc
		/// lookup.
		/// </summary>
		private double _Pabc_inst = 0;
		/// <summary>
		/// Установленная трехфазная мощность
		/// </summary>
		public double Pabc_inst
		{
			get { return _Pabc_inst; }
			set { _Pabc_inst = value; }
		}

		private double _Pa_inst = 0;
		/// <summary>
		/// Установленная мощность фазы A
		/// </summary>
		public double Pa_inst
		{
			get { return _Pa_inst; }
			set { _Pa_inst = value; }
		}

		private double _Pb_inst = 0;
		/// <summary>
		/// Установленная мощность фазы B
		/// </summary>
		public double Pb_inst
		{
			get { return _Pb_inst; }
			set { _Pb_inst = value; }
		}

		private double _Pc_inst = 0;
		/// <summary>
		/// Установленная мощность фазы C
		/// </summary>
		public double Pc_inst
		{
			get { return _Pc_inst; }
			set { _Pc_inst = value; }
		}

		/// <summary>
		/// Pa, Pb and Pc hold only single-phase loads on that phase; the three-phase share Pabc/3
		/// is added where a per-phase value is needed.
		/// </summary>
		private double _Pabc = 0;
		/// <summary>
		/// Приведенная к трем фазам активная мощность
		/// </summary>
		public double Pabc
		{
			get { return _Pabc; }
			set { _Pabc = value; }
		}

		private double _Pa = 0;
		/// <summary>
		/// Приведенная к фазе А активная мощность
		/// </summary>
		public double Pa
		{
			get { return _Pa; }
			set { _Pa = value; }
		}

		private double _Pb = 0;
		/// <summary>
		/// Приведенная к фазе B активная мощность
		/// </summary>
		public double Pb
		{
			get { return _Pb; }
			set { _Pb = value; }
		}

		private double _Pc = 0;
		/// <summary>
		/// Приведенная к фазе С активная мощность
		/// </summary>
		public double Pc
		{
			get { return _Pc; }
			set { _Pc = value; }
		}

		private double _Qabc = 0;
		/// <summary>
		/// Приведенная к трем фазам реактивная мощность
		/// </summary>
		public double Qabc
		{
			get { return _Qabc; }
			set { _Qabc = value; }
		}

		/// <summary>
		/// Summed from the consumers' Qnom and never scaled by Kc. It is subtracted from the
		/// reactive totals in a three-phase calculation and in one third per phase.
		/// </summary>
		private double _QabcComp = 0;
		/// <summary>
		/// Приведенная к трем фазам расч. компенсируюшая реактивная мощность 
		/// </summary>
		public double QabcComp
		{
			get { return _QabcComp; }
			set { _QabcComp = value; }
		}

		private double _Qa = 0;
		/// <summary>
		/// Приведенная к фазе A реактивная мощность
		/// </summary>
		public double Qa
		{
			get { return _Qa; }
			set { _Qa = value; }
		}

		private double _Qb = 0;
		/// <summary>
		/// Приведенная к фазе B реактивная мощность
		/// </summary>
		public double Qb
		{
			get { return _Qb; }
			set { _Qb = value; }
		}

		private double _Qc = 0;
		/// <summary>
		/// Приведенная к фазе C реактивная мощность
		/// </summary>
		public double Qc
		{
			get { return _Qc; }
			set { _Qc = value; }
		}
		/// <summary>
		/// Определение мощности максимально нагруженной фазы
		/// </summary>
		/// <param name="Pmax">приведенная к фазе активная мощность</param>
		/// <param name="Qmax">приведенная к фазе реактивная мощность</param>
		public void MaxPhase_PActive(out double Pmax, out double Qmax)
		{
			// Ranks phases by their own single-phase apparent power with one third of the
			// compensation subtracted. The Pabc share is left out because it is equal for all
			// three phases. The returned Qmax is the raw Qx, without the compensation.
			double S_a = Math.Sqrt(Pa * Pa + (Qa - QabcComp / 3.0) * (Qa - QabcComp / 3.0));
			double S_b = Math.Sqrt(Pb * Pb + (Qb - QabcComp / 3.0) * (Qb - QabcComp / 3.0));
			double S_c = Math.Sqrt(Pc * Pc + (Qc - QabcComp / 3.0) * (Qc - QabcComp / 3.0));

			double Smax = S_a;
			Pmax = Pa;
			Qmax = Qa;
			// Strict comparisons keep the earlier phase on ties, so equal loads return phase A's
			// values.
			if (S_b > Smax)
			{
				Pmax = Pb;
				Qmax = Qb;
				Smax = S_b;
			}
			if (S_c > Smax)
			{
				Pmax = Pc;
				Qmax = Qc;
				Smax = S_c;
			}
		}
		/// <summary>
		/// Определение мощности наименее нагруженной фазы
		/// </summary>
		/// <param name="Pmin">приведенная к фазе активная мощность</param>
		/// <param name="Qmin">приведенная к фазе реактивная мощность</param>
		public void MinPhase_PActive(out double Pmin, out double Qmin)
		{
			// Mirror of MaxPhase_PActive choosing the smallest phase; ties again keep phase A.
			double S_a = Math.Sqrt(Pa * Pa + (Qa - QabcComp / 3.0) * (Qa - QabcComp / 3.0));
			double S_b = Math.Sqrt(Pb * Pb + (Qb - QabcComp / 3.0) * (Qb - QabcComp / 3.0));
			double S_c = Math.Sqrt(Pc * Pc + (Qc - QabcComp / 3.0) * (Qc - QabcComp / 3.0));

			double Smin = S_a;
			Pmin = Pa;
			Qmin = Qa;
			if (S_b < Smin)
			{
				Pmin = Pb;
				Qmin = Qb;
				Smin = S_b;
			}
			if (S_c < Smin)
			{
				Pmin = Pc;
				Qmin = Qc;
				Smin = S_c;
			}
		}
		#endregion

		#region Выполнение расчета

		/// <summary>
		/// Sums the consumers, applies Kc from GetKc, then derives totals, cosine and current for a
		/// single-phase or three-phase line.
		/// </summary>
		public void Calculate(bool isUseKpd, IList consumers, PhaseCountEnum poleCount)
		{
			// Adds to the existing sums, so the node must hold zero sums before this call for the
			// result to reflect only these consumers.
			this.AccumulatePower(isUseKpd, consumers);

			if (poleCount == PhaseCountEnum.ONE)
			{
				// A single-phase line ignores Pabc_inst and the Pabc/Qabc sums when computing its
				// totals.
				this.Pinst = this.Pa_inst + this.Pb_inst + this.Pc_inst;
				//Таблица 4.6
				this.Kc = GetKc(consumers.Count, this.Pinst);
				//Применяем коэффициент спроса/одновременности к мощности фаз
				Pa *= Kc;
				Pb *= Kc;
				Pc *= Kc;
				Qa *= Kc;
				Qb *= Kc;
				Qc *= Kc;

				// Pcalc and Qcalc are set before the empty check, so an empty line still ends with
				// zero totals but keeps its previous CosPhi and Icalc.
				Pcalc = Pa + Pb + Pc;
				Qcalc = Qa + Qb + Qc;

				if (this.Pinst == 0)
				{
					return;
				}
				double p = Pa + Pb + Pc;
				double q = Qcalc;
				// For example, P 8 and Q 6 give cos 8/10 = 0.8.
				CosPhi = p / Math.Sqrt(p * p + q * q);

				// p / cos equals S, so this is S·1000 / U; with S 10 kVA and 230 V it gives 43.48
				// A.
				Icalc = p * 1000.0 / (CosPhi * VoltageData.OnePhaseVoltage);

				this.RecalcPowerByPhaseDisbalance(PhaseCountEnum.ONE);
			}
			else
			{
				// The three-phase case also includes three-phase consumers in Pinst, and scales
				// Pabc and Qabc by Kc as well.
				this.Pinst = this.Pa_inst + this.Pb_inst + this.Pc_inst + this.Pabc_inst;
				//Таблица 4.6
				this.Kc = GetKc(consumers.Count, this.Pinst);

				Pabc *= Kc;
				Qabc *= Kc;

				//Применяем коэффициент спроса/одновременности к мощности фаз
				Pa *= Kc;
				Pb *= Kc;
				Pc *= Kc;
				Qa *= Kc;
				Qb *= Kc;
				Qc *= Kc;

				Pcalc = Pa + Pb + Pc + Pabc;
				Qcalc = Qa + Qb + Qc + Qabc;
				// Compensation is subtracted after Kc scaling, so it is applied at full value.
				Qcalc = Qcalc - QabcComp;

				// Continues when only compensation is present, in which case p is 0 and CosPhi
				// becomes 0.
				if ((this.Pinst == 0)
					&& (QabcComp == 0))
				{
					return;
				}
				double p = Pcalc;
				double q = Qcalc;
				double S = Math.Sqrt(p * p + q * q);
				CosPhi = p / S;

				// Three-phase current is S / (√3 · U_line). For example, P 30 and Q 40 give S 50
				// kVA, and with 400 V: 50000 / 692.8 = 72.17 A.
				Icalc = S * 1000.0 / (VoltageData.ThreePhaseVoltage * Math.Sqrt(3));
				this.RecalcPowerByPhaseDisbalance(PhaseCountEnum.THREE);
			}
		}

		/// <summary>
		/// Sorts each consumer into the three-phase sum or one phase sum. Any other Phase value
		/// adds nothing.
		/// </summary>
		protected virtual void AccumulatePower(bool isUseKpd, IList consumers)
		{
			double kpd;
			foreach (ConsumerData consumerData in consumers)
			{
				// Efficiency is applied only when isUseKpd is set. For example, Pnom 10, Kpd 0.8,
				// TgPhi 0.75 adds 12.5 kW and 9.375 kvar, while the installed sum gets 10.
				kpd = 1;
				if (isUseKpd)
				{
					kpd = consumerData.Kpd;
				}

				switch (consumerData.Phase)
				{
					case ElPhaseEnum.ABC:
						this.Pabc_inst += consumerData.Pnom;
						this.Pabc += consumerData.Pnom /kpd;
						this.Qabc += consumerData.Pnom * consumerData.TgPhi /kpd;
						// Only three-phase consumers contribute their Qnom to the compensation
						// sum.
						this.QabcComp += consumerData.Qnom;
						break;
					case ElPhaseEnum.A:
						this.Pa_inst += consumerData.Pnom;
						this.Pa += consumerData.Pnom / kpd;
						this.Qa += consumerData.Pnom * consumerData.TgPhi / kpd;
						break;
					case ElPhaseEnum.B:
						this.Pb_inst += consumerData.Pnom;
						this.Pb += consumerData.Pnom / kpd;
						this.Qb += consumerData.Pnom * consumerData.TgPhi / kpd;
						break;
					case ElPhaseEnum.C:
						this.Pc_inst += consumerData.Pnom;
						this.Pc += consumerData.Pnom / kpd;
						this.Qc += consumerData.Pnom * consumerData.TgPhi / kpd;
						break;
				}
			}
		}

		/// <summary>
		/// Scales Pcalc and the P/Q sums. Qcalc, Icalc, CosPhi, QabcComp, Kc and the installed
		/// powers are left unchanged.
		/// </summary>
		public void MultiplyBy(double coef)
		{
			Pcalc *= coef;
			Pabc *= coef;
			Qabc *= coef;
			Pa *= coef;
			Qa *= coef;
			Pb *= coef;
			Qb *= coef;
			Pc *= coef;
			Qc *= coef;
		}
		#endregion

		#region Суммирование результатов расчетов для линий

		/// <summary>
		/// Аккумулирование значений для Pa, Qa, Pb, & Qb для линий нескольких фаз
		/// </summary>
		/// <param name="results">Список результатов</param>
		private void AccumulatePower(List<PcResult> results)
		{
			// Computes Kc as a Pcalc-weighted average that starts from this node's own Pcalc·Kc.
			// Example: own 0, children 10 kW at 0.8 and 30 kW at 0.6 give (8 + 18) / 40 = 0.65.
			this.Kc = this.Pcalc * this.Kc;

			foreach (PcResult pcResult in results)
			{
				this.Pabc_inst += pcResult.Pabc_inst;
				this.Pabc += pcResult.Pabc;
				// Reactive sums are rebuilt from each child's active power times that child's
				// overall TgPhi, not from the child's own Q fields. Pcalc and Qcalc, however, are
				// summed directly.
				this.Qabc += pcResult.Pabc * pcResult.TgPhi;
				this.QabcComp += pcResult.QabcComp;

				this.Pa_inst += pcResult.Pa_inst;
				this.Pa += pcResult.Pa;
				this.Qa += pcResult.Pa * pcResult.TgPhi;

				this.Pb_inst += pcResult.Pb_inst;
				this.Pb += pcResult.Pb;
				this.Qb += pcResult.Pb * pcResult.TgPhi;

				this.Pc_inst += pcResult.Pc_inst;
				this.Pc += pcResult.Pc;
				this.Qc += pcResult.Pc * pcResult.TgPhi;

				this.Pcalc += pcResult.Pcalc;
				this.Qcalc += pcResult.Qcalc;

				this.Kc += pcResult.Pcalc * pcResult.Kc;
			}
			// With no positive total Pcalc, the weighting is dropped and Kc resets to 1.
			if (this.Pcalc > 0)
			{
				this.Kc /= this.Pcalc;
			}
			else
			{
				this.Kc = 1;
			}
		}

		/// <summary>
		/// Delegates the lookup to the parent node. Overrides supply the actual table at whichever
		/// level provides it.
		/// </summary>
		protected virtual double GetKc(int consumersCount, double Pinst)
		{
			PcResult parent = this.Parent as PcResult;
			return parent.GetKc(consumersCount, Pinst);
		}

		/// <summary>
		/// Выполнение расчета из результатов расчетов нижестоящих линий
		/// </summary>
		public void Calculate(List<PcResult> results, PhaseCountEnum poleCount)
		{
			// Builds this node's result from child results that have already been calculated,
			// without applying Kc again.
			this.AccumulatePower(results);

			//Расчет Pинст.
			if (poleCount == PhaseCountEnum.ONE)
			{
				this.Pinst = this.Pa_inst + this.Pb_inst + this.Pc_inst;
				// Stops before setting CosPhi and Icalc when there is no installed single-phase
				// power.
				if (this.Pinst == 0)
				{
					return;
				}
				// A non-positive Pcalc falls back to cos 1 to avoid dividing by zero.
				if (Pcalc > 0)
				{
					CosPhi = Pcalc / Math.Sqrt(Pcalc * Pcalc + Qcalc * Qcalc);
				}
				else
				{
					CosPhi = 1;
				}
				Icalc = Pcalc * 1000.0 / (CosPhi * VoltageData.OnePhaseVoltage);

				RecalcPowerByPhaseDisbalance(PhaseCountEnum.ONE);
			}
			else
			{
				Pinst = Pa_inst + Pb_inst + Pc_inst + Pabc_inst;
				// Proceeds when only reactive power is present.
				if ((Pinst == 0)
					&& (Qcalc == 0))
				{
					return;
				}
				double S = Math.Sqrt(Pcalc * Pcalc + Qcalc * Qcalc);
				if (Pcalc > 0)
				{
					CosPhi = Pcalc / S;
				}
				else
				{
					CosPhi = 1;
				}
				// Same three-phase formula as in Calculate: S·1000 / (√3 · U_line).
				Icalc = S * 1000.0 / (VoltageData.ThreePhaseVoltage * Math.Sqrt(3));

				this.RecalcPowerByPhaseDisbalance(PhaseCountEnum.THREE);
			}
		}

		/// <summary>
		/// Вариант Calculate(List&lt;PcResult&gt; results) для повышения читаемости кода.
		/// </summary>
		/// <param name="results">Список результатов</param>
		public void AddPcResult(List<PcResult> results, PhaseCountEnum poleCount)
		{
			// Identical to Calculate(results, poleCount), including adding to the current sums.
			this.Calculate(results, poleCount);
		}
		#endregion

		#region Расчет токов и нагрузок по фазам

		/// <summary>
		/// The top node of the result tree, set through SetRootResult; CaePcData sets itself.
		/// </summary>
		public IPowerCalcData RootResult
		{
			get { return _rootResult; }
		}

		protected IPowerCalcData _rootResult;
		/// <summary>
		/// Assigns the root here and recursively to every child that is a PcResult. Other children,
		/// and anything below them, are not visited.
		/// </summary>
		protected void SetRootResult(IPowerCalcData pcResult)
		{
			this._rootResult = pcResult;
			foreach (var item in this.Children)
			{
				var childResult = item as PcResult;
				if (childResult != null)
				{
					childResult.SetRootResult(pcResult);
				}
			}
		}
		#region Cистанционный протокол

		/// <summary>
		/// Copies every stored sum and result, including the phase variants and imbalance.
		/// UseLowerU, the lower voltages and the root are not copied.
		/// </summary>
		public void SetDataFrom(PcResult data)
		{
			this.Pabc_inst = data.Pabc_inst;
			this.Pabc = data.Pabc;
			this.Qabc = data.Qabc;
			this.QabcComp = data.QabcComp;

			this.Pa_inst = data.Pa_inst;
			this.Pa = data.Pa;
			this.Qa = data.Qa;
			this.Pb_inst = data.Pb_inst;
			this.Pb = data.Pb;
			this.Qb = data.Qb;
			this.Pc_inst = data.Pc_inst;
			this.Pc = data.Pc;
			this.Qc = data.Qc;

			this.Pinst = data.Pinst;
			this.Pcalc = data.Pcalc;
			this.Qcalc = data.Qcalc;
			this.Icalc = data.Icalc;
			this.CosPhi = data.CosPhi;
			this.Kc = data.Kc;

			this.PcalcPhase = data.PcalcPhase;
			this.QcalcPhase = data.QcalcPhase;
			this.IcalcPhase = data.IcalcPhase;
			this.CosPhiPhase = data.CosPhiPhase;
			this.PhaseDisbalance = data.PhaseDisbalance;
		}
		/// <summary>
		/// Adds one other result to this one and recomputes totals, cosine, current and the phase
		/// values.
		/// </summary>
		public void AddPwResult(PcResult result, PhaseCountEnum poleCount)
		{
			this.Pabc_inst += result.Pabc_inst;
			this.Pabc += result.Pabc;
			this.Qabc += result.Qabc;
			this.QabcComp += result.QabcComp;

			this.Pa_inst += result.Pa_inst;
			this.Pa += result.Pa;
			this.Qa += result.Qa;
			this.Pb_inst += result.Pb_inst;
			this.Pb += result.Pb;
			this.Qb += result.Qb;
			this.Pc_inst += result.Pc_inst;
			this.Pc += result.Pc;
			this.Qc += result.Qc;

			double Pinst_new = Pinst + result.Pinst;

			if (Pinst_new == 0)
			{
				Kc = 1;
			}
			else
			{
				// Kc here is weighted by installed power, not by Pcalc as in the list version.
				// Example: 20 kW at 0.8 plus 30 kW at 0.6 gives (16 + 18) / 50 = 0.68.
				Kc = (Pinst * Kc + result.Kc * result.Pinst) / Pinst_new;
			}
			Pinst = Pinst_new;
			Pcalc += result.Pcalc;
			Qcalc += result.Qcalc;
			double S = Math.Sqrt(Pcalc * Pcalc + Qcalc * Qcalc);
			if (S > 0)
			{
				CosPhi = Pcalc / S;
			}
			else
			{
				CosPhi = 1;
			}
			if (poleCount == PhaseCountEnum.ONE)
			{
				// Single-phase current is S·1000 / U, the same value as Pcalc / CosPhi used in
				// Calculate.
				this.Icalc = S * 1000.0 / (VoltageData.OnePhaseVoltage);
			}
			else
			{
				this.Icalc = S * 1000.0 / (VoltageData.ThreePhaseVoltage * Math.Sqrt(3));
			}
			// Refreshes the worst-phase values and imbalance after the totals change.
			RecalcPowerByPhaseDisbalance(poleCount);
		}

		#endregion
		/// <summary>
		/// Определить ток для заданной мощности Spower (kVA) и вычисленного напряжения
		/// </summary>
		/// <param name="Spower">kVA</param>
		/// <param name="poleCount">Количество рабочих фаз элиментов</param>
		/// <returns></returns>
		public double CalculateCurrent(double Spower, PhaseCountEnum poleCount)
		{
			// For example, 10 kVA gives 10000 / U for one phase, or 10000 / (√3 · U_line) for
			// three phases.
			if (poleCount == PhaseCountEnum.ONE)
			{
				return Spower * 1000 / VoltageData.OnePhaseVoltage;
			}
			else
			{
				return Spower * 1000 / (VoltageData.ThreePhaseVoltage * Math.Sqrt(3));
			}
		}

		/// <summary>
		/// Расчет мощности и тока по фазам на основе суммарных результатов расчета
		/// </summary>
		/// <param name="poleCount">Количество рабочих полюсов элиментов</param>
		public void RecalcPowerByPhaseDisbalance(PhaseCountEnum poleCount)
		{
			// Passes the matching voltage; any PhaseCountEnum value other than ONE or THREE
			// recalculates nothing.
			if (poleCount == PhaseCountEnum.THREE)
			{
				RecalcPowerByPhaseDisbalance(poleCount, VoltageData.ThreePhaseVoltage);
			}
			if (poleCount == PhaseCountEnum.ONE)
			{
				RecalcPowerByPhaseDisbalance(poleCount, VoltageData.OnePhaseVoltage);
			}
		}

		/// <summary>
		/// Расчет мощности и тока по фазам на основе суммарных результатов расчета
		/// </summary>
		/// <param name="poleCount">Количество рабочих полюсов элиментов</param>
		/// <param name="usingU">напряжение</param>
		public void RecalcPowerByPhaseDisbalance(PhaseCountEnum poleCount, double usingU)
		{

			// Only three-phase lines get a distinct worst-phase variant; every other case copies
			// the balanced totals.
			if (poleCount == PhaseCountEnum.THREE)
			{
				double Pmax, Qmax;
				// Scales the most loaded phase to all three phases. Example: Pabc 9, Pa 2, Pb 1,
				// Pc 0 gives PcalcPhase 9 + 3·2 = 15 against a balanced Pcalc of 12.
				this.MaxPhase_PActive(out Pmax, out Qmax);
				double Pmin, Qmin;
				this.MinPhase_PActive(out Pmin, out Qmin);

				//В этом случае Kc не учитывается.
				PcalcPhase = Pabc + 3 * Pmax;

				QcalcPhase = Qabc + 3 * Qmax;

				QcalcPhase = QcalcPhase - QabcComp;

				// When the worst-phase power is not positive, the balanced values are used so the
				// phase variants are never left undefined.
				if (PcalcPhase > 0)
				{
					CosPhiPhase = PcalcPhase / Math.Sqrt(PcalcPhase * PcalcPhase + QcalcPhase * QcalcPhase);
					IcalcPhase = 1000 * Math.Sqrt(PcalcPhase * PcalcPhase + QcalcPhase * QcalcPhase) / (VoltageData.ThreePhaseVoltage * Math.Sqrt(3));
				}
				else
				{
					PcalcPhase = Pcalc;
					QcalcPhase = Qcalc;
					IcalcPhase = Icalc;
					CosPhiPhase = CosPhi;
				}
			}
			else
			{
				PcalcPhase = Pcalc;
				QcalcPhase = Qcalc;
				IcalcPhase = Icalc;
				CosPhiPhase = CosPhi;
			}
			// Runs last because the *Result properties read the imbalance to choose between the
			// balanced and phase variants.
			RecalcDisbalance(poleCount);
		}

		#region Неравномерность нагрузок фаз

		/// <summary>
		/// Расчет неравномерности нагрузок фаз
		/// </summary>
		/// <param name="poleCount">Количество рабочих полюсов элиментов</param>
		public void RecalcDisbalance(PhaseCountEnum poleCount)
		{
			// Single-phase lines are treated as balanced.
			if (poleCount == PhaseCountEnum.ONE)
			{
				PhaseDisbalance = 0;
				return;
			}
			double Pmax, Qmax;
			this.MaxPhase_PActive(out Pmax, out Qmax);
			double Pmin, Qmin;
			this.MinPhase_PActive(out Pmin, out Qmin);

			// Recomputes the chosen phases with the three-phase share and compensation included.
			// The names say current, but these are apparent powers, which are proportional to
			// current at one voltage.
			double PcalcPhaseMax = Pabc / 3.0 + Pmax;
			double QcalcPhaseMax = Qabc / 3.0 + Qmax - QabcComp / 3.0;
			double IcalcPhaseMax = Math.Sqrt(PcalcPhaseMax * PcalcPhaseMax + QcalcPhaseMax * QcalcPhaseMax);

			double PcalcPhaseMin = Pabc / 3.0 + Pmin;
			double QcalcPhaseMin = Qabc / 3.0 + Qmin - QabcComp / 3.0;
			double IcalcPhaseMin = Math.Sqrt(PcalcPhaseMin * PcalcPhaseMin + QcalcPhaseMin * QcalcPhaseMin);

			double disbalance = IcalcPhaseMax - IcalcPhaseMin;

			// Example with the same figures, no Q: max phase 5, min phase 3 gives (5 - 3) / 5 ·
			// 100 = 40. With all phases at zero this is 0/0, giving NaN, and since NaN is never
			// below the threshold, the phase variants are shown.
			PhaseDisbalance = disbalance / IcalcPhaseMax * 100;

		}

		#endregion

		#endregion

		public bool IsOnePhaseLoad
		{
			get
			{
				// True only when there is no positive three-phase power and exactly one of Pa, Pb,
				// Pc is non-zero.
				if (Pabc > 0)
				{
					return false;
				}
				int countPhase = (this.Pa == 0.0 ? 0 : 1) + (this.Pb == 0.0 ? 0 : 1) + (this.Pc == 0.0 ? 0 : 1);
				if (countPhase == 1)
				{
					return true;
				}
				return false;
			}
		}

		/// <summary>
		/// Tree icon for result nodes.
		/// </summary>
		public override Enum Image
		{
			get
			{
				return Galmeria.ObjectLib.WireCommon.Images.DefaultPcResult;
			}
		}

	}
	/// <summary>
	/// Результат расчета мощности (из Cae)
	/// </summary>
	public class CaePcData : PcResult, IPowerCalcData
	{
		/// <summary>
		/// Makes this node the root of its own result tree from the start, so every PcResult child
		/// added below it can reach it.
		/// </summary>
		public CaePcData(IElSupplyObject calcObject)
		{
			this.Text = "Расчёт мощностей";
			_calcObj = calcObject;
			this.SetRootResult(this);
		}
		protected PcDistribution _distribution;
		/// <summary>
		/// Adds a new distribution child, then propagates the root again so the new subtree also
		/// receives it.
		/// </summary>
		public virtual void InitDistribution()
		{
			_distribution = new PcDistribution();
			this.Children.Add(_distribution);
			this.SetRootResult(this);
		}
		/// <summary>
		/// Throws until InitDistribution has been called.
		/// </summary>
		public PcDistribution Distribution
		{
			get
			{
				if (_distribution == null)
				{
					throw new System.Exception("PcData: Distribution is null");
				}
				return _distribution;
			}
		}
		IElSupplyObject _calcObj;
		public IElSupplyObject CalcObject
		{
			get { return _calcObj; }
		}
		bool _isDistributionNet;
		public bool IsDistributionNet
		{
			get { return _isDistributionNet; }
			set { _isDistributionNet = value; }
		}
		/// <summary>
		/// Starts at -1 until a value is assigned.
		/// </summary>
		double _Istart = -1;
		public double Istart
		{
			get { return _Istart; }
			set { _Istart = value; }
		}
		/// <summary>
		/// установить потребитель с максимальной мощностью
		/// </summary>
		/// <param name="consumerData"></param>
		public void SetMaxConsumer(ConsumerData consumerData)
		{
			// The first consumer offered is stored without comparison.
			if (this._maxConsumer == null)
			{
				this._maxConsumer = consumerData;
				return;
			}
			//Сравнение мощностей
			double MaxP = this.MaxConsumer.Pnom;
			// Single-phase Pnom is tripled to compare on a three-phase basis. For example, 4 kW on
			// one phase counts as 12 and beats a 10 kW three-phase consumer.
			if (this.MaxConsumer.Phase != ElPhaseEnum.ABC)
			{
				MaxP *= 3.0;
			}
			double consumerDataP = consumerData.Pnom;
			if (consumerData.Phase != ElPhaseEnum.ABC)
			{
				consumerDataP *= 3.0;
			}
			// A strict comparison keeps the earlier consumer when the powers are equal.
			if (consumerDataP > MaxP)
			{
				this._maxConsumer = consumerData;
			}
		}
		Galmeria.CAE.ConsumerData _maxConsumer;
		public Galmeria.CAE.ConsumerData MaxConsumer
		{
			get { return _maxConsumer; }
		}
	}
}
