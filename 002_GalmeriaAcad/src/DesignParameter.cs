/*
 * A computed value with an optional user override. Value returns UserValue while IsUserValue is
 * set, and DesignValue otherwise. The string forms round to ValueRound digits, except when
 * ValueRound is negative (the default is -1), when they are left unrounded.
 */
using Galmeria.Reflection;
using System;

namespace Galmeria.Acad
{
	[UgoType(Text = "Расчетный параметер")]
	public class DesignParameter
	{

		private double _DesignValue;
		private double _UserValue;
		private bool _IsUserValue;
		private Int32 _valueRound= -1;

		public DesignParameter()
		{
		}

		public DesignParameter(int roundValue)
		{
			_valueRound=roundValue;
		}

		public Int32 ValueRound
		{
			set
			{
				_valueRound = value;
			}
			get
			{
				return _valueRound;
			}
		}

		public Double Value
		{
			get
			{
				// Example: design value 2.5 and user value 3 with the flag on give 3; with the
				// flag off they give 2.5.
				if (!this.IsUserValue)
					return _DesignValue;
				return _UserValue;
			}
		}

		[Property(Text = "Значение")]
		public string ValuePrp
		{
			get
			{
				if (ValueRound < 0)
					return Value.ToString();
				// Example: Value 2.34567 with ValueRound 2 gives "2.35"; with -1 it is printed in
				// full.
				return Math.Round(Value,ValueRound).ToString();
			}
		}

		[UgoProperty]
		public double DesignValue
		{
			set
			{
				_DesignValue = value;
			}
			get
			{
				return _DesignValue;
			}
		}

		[Property(Text = "Расчетное значение", ReadOnly = true)]
		public string DesignValuePrp
		{
			get
			{
				if (ValueRound < 0)
					return _DesignValue.ToString();
				return Math.Round(_DesignValue, ValueRound).ToString();
			}
		}

		[Property(Text = "Корректное значение")]
		[UgoProperty]
		public Double UserValue
		{
			set
			{
				_UserValue = value;
			}
			get
			{
				return _UserValue;
			}
		}

		[UgoProperty]
		[Property(Text = "Корректировать значение")]
		public bool IsUserValue
		{
			set
			{
				_IsUserValue = value;
			}
			get
			{
				return _IsUserValue;
			}
		}

		public override string ToString()
		{
			if (_valueRound < 0)
				return Value.ToString();
			return Math.Round(Value, _valueRound).ToString();
		}

		public void CopyFrom(DesignParameter value)
		{
			// All four fields are copied, including the rounding.
			_DesignValue=value.DesignValue;
			_UserValue=value.UserValue;
			_IsUserValue=value.IsUserValue;
			_valueRound=value.ValueRound;
		}
	}
}
