/*
 * Represents a power cable as one specification and table row made of ElGroupCable segments. Its
 * length is the sum of the segment lengths, and its wire comes from CableRef. The parameterless
 * constructor sets IsCableRef to true, so SpecCount and DbId return stored values. The constructor
 * that takes a summary sets it to false, so both are derived from the segments and the referenced
 * wire instead. A set UserSpecWire overrides both modes. Column text is produced by rounding the
 * numeric properties.
 */
using Galmeria.Data;
namespace Galmeria.CAE
{
	using System;
	using System.Collections.Generic;

	using Galmeria.Acad;
	using Galmeria.Electrica;
	using Galmeria.Reflection;
	using Galmeria.SCS;
	using Galmeria.Studio;
	using Galmeria.Utils;

	[SpecTable(Text = "Силовые кабели", Category = "Кабельные изделия")]
	public class ElThreadedCable : RefToDbObject,IDbSpecificationObject, IDbIdProvider,IRecordColor
	{
		#region Передаваемые из базы параметры

		/// <summary>
		/// When set, UserSpecWire supplies DbId and UserSpcecWireLen supplies SpecCount, ahead of
		/// every other source.
		/// </summary>
		public ElWire UserSpecWire { get; set; }
		public double UserSpcecWireLen { get; set; }

		protected override Data.IDbObject EmptyDbRef()
		{
			return ElWire.EmptyObjRef;
		}

		/// <summary>
		/// Ссылка в кабельный журнал (ElCableSpec)
		/// </summary>
		[SpecField(Text = "Привязка к БД")]
		public ElWire Db
		{
			get { return DbRef as ElWire; }
		}

		protected override int GetDbId()
		{
			return DbId;
		}

		#endregion

		/// <summary>
		/// Сегменты суммарного объекта
		/// </summary>
		private List<ElGroupCable> _segments = new List<ElGroupCable>();
		private ScsCableThreadData _threadData = null;
		private double _calcCurrent = 0;
		private double _Qk = 0;
		/// <summary>
		/// Used only in IsCableRef mode with no UserSpecWire; the setter of SpecCount writes here.
		/// </summary>
		private double _specCount = 1;
		private int _dbId = -1;
		public Galmeria.Utils.CwColor _recordColor = Galmeria.Utils.CwColors.Blue;
		private ScsDbCableRef _cableRef = null;
		private ElCableSummary _parentSummary = null;
		/// <summary>
		/// Static, so one measure unit applies to every instance's SpecCountByUserSelect.
		/// </summary>
		private static CableMeasureUnit _measureUnit;

		public ElThreadedCable()
		{
			IsCableRef = true;
		}

		public ElThreadedCable(ElCableSummary summ)
		{
			ParentSummary = summ;
			IsCableRef = false;
		}

		public bool IsCableRef { get; set; }

		public List<ElGroupCable> Segments
		{
			get { return _segments; }
		}

		public ScsCableThreadData ThreadData
		{
			get { return _threadData; }
			set
			{
				_threadData = value;
			}
		}

		#region Законченное формирование параметров в столбцы

		[ColumnInfo(Name = "Имя кабеля", ReadOnly = true, ColumnNumber = 1, Width = 40)]
		public string CableName
		{
			get
			{
			    return WireCable == null ? "" : WireCable.DbName;
			}
		}

		[ColumnInfo(Name = "Число", ReadOnly = false, ColumnNumber = 2, Width = 12)]
		public int CabelNumber
		{
			get
			{
				// Without a cable ref the count is 1 and the setter does nothing. With a ref, the
				// setter saves ParentSummary.CabelOut, so ParentSummary must be set.
				return _cableRef == null ? 1 : _cableRef.CabelNumber;
			}
			set
			{
				if (_cableRef == null)
					return;
				_cableRef.CabelNumber = value;
				ParentSummary.CabelOut.SaveMe();
			}
		}

		[ColumnInfo(Name = "Раскладка", ReadOnly = true, ColumnNumber = 3, Width = 12)]
		[SpecField(Text = "Раскладка по жилам")]
		public string ThreadInfoName
		{
			get
			{
				if (ThreadData == null)
					return String.Empty;
				return ThreadData.ToString();
			}
		}

		public double CableLength
		{
			get
			{
				double cableLen = 0;
				// An empty segment list gives a length of 0.
				foreach (ElGroupCable groupCable in _segments)
				{
					cableLen += groupCable.CableLength;
				}
				return cableLen;
			}
		}

		[ColumnInfo(Name = "Длина (м)", ReadOnly = true, ColumnNumber = 4, Width = 12)]
		public string LengthInMeters
		{
			get
			{
				return Math.Round(CableLength, 2).ToString();
			}
		}

		[ColumnInfo(Name = "Iд.д (А)",ReadOnly = true, ColumnNumber = 5, Width = 12)]
		public string LongCurrentPrp
		{
			get
			{
				// In duplicate mode the current is multiplied by the cable count. For example, 3
				// cables at 25 A each show 75.
				if (WireCable == null)
					return "-";
				else if(!IsWireDuplicateMode)
				    return WireCable.LongLoadCurrent.ToString();
				else return (CabelNumber*WireCable.LongLoadCurrent).ToString();
			}
		}

		public double LongLoadCurrent
		{
			get
			{
				if(WireCable==null)
					return 0;
				else if (!IsWireDuplicateMode)
					return WireCable.LongLoadCurrent;
				return CabelNumber * WireCable.LongLoadCurrent;
			}
		}

		public double CalcCurrent
		{
			get { return _calcCurrent; }
			set { _calcCurrent = value; }
		}

		[ColumnInfo(Name = "Расч. ток (А)", ReadOnly = true, ColumnNumber = 6, Width = 12)]
		public string CalcCurrentPrp
		{
			get { return Math.Round(CalcCurrent, 2).ToString(); }
		}

		public double Qk
		{
			get { return _Qk; }
			set { _Qk = value; }
		}

		[ColumnInfo(Name = "Тнагр.кз", ReadOnly = true, ColumnNumber = 7, Width = 12)]
		public string QkPrp
		{
			get { return Math.Round(Qk, 0).ToString(); }
		}

		public ElWire WireCable
		{
			get
			{
				if (_cableRef == null)
					return null;
				// Null whenever there is no cable ref; CableName, the current columns and DbId all
				// fall back on this.
				return CableRef.DbWire as ElWire;
			}
		}

		public bool IsWireDuplicateMode
		{
			get
			{
				// This is true only when there is more than one cable, a wire exists and the L
				// plus PEN conductors cover every thread. Example: 2 cables of a wire with 3 L and
				// 1 PEN give 4, so 4 threads gives true and 5 gives false. ThreadData must be set
				// once the first two checks pass.
				int cNumber = CabelNumber;
				if (cNumber <= 1)
					return false;
				ElWire wire = WireCable;
				if (wire == null)
					return false;
				int phaseCount = wire.ConductorsNumberL + wire.ConductorsNumberPEN;
				if (phaseCount < ThreadData.Threads.Count)
					return false;
				return true;
			}
		}

		/// <summary>
		/// Параметры ссылки на БД
		/// </summary>
		public ScsDbCableRef CableRef
		{
			get { return _cableRef; }
			set
			{
				_cableRef = value;
				// The ref is pushed to the segments present now; segments added afterwards do not
				// receive it.
				foreach (ElGroupCable groupCable in Segments)
				{
					groupCable.CableRef = value;
				}
			}
		}

		public ElCableSummary ParentSummary
		{
			get { return _parentSummary; }
			set { _parentSummary = value; }
		}

		#endregion

		// IDbSpecificationObject
		List<IDbSpecificationObject> IDbSpecificationObject.ChildReportObjects
		{
			get
			{
				var childs = new List<IDbSpecificationObject>();
				return childs;
			}
		}

		[SpecField(Text = "Длина (м)")]
		public double SpecCount
		{
			get
			{
				// Order of precedence: user wire length, then the stored count in ref mode, then
				// length times count. Example: segments of 12.5 and 7.5 m with 2 cables give 40.
				if (UserSpecWire != null)
					return UserSpcecWireLen;
				if(IsCableRef)
					return _specCount;
				return CableLength * CabelNumber;
			}
			set { _specCount = value; }
		}

		public bool IsSpec
		{
			get { return true; }
			set { }
		}

		// IDbIdProvider
		public int DbId
		{
			get
			{
				if (UserSpecWire != null)
					return UserSpecWire.DbId;
				if (IsCableRef)
					return _dbId;
				if (WireCable == null)
					return 0;
				return WireCable.DbId;
			}
			set
			{
				_dbId = value;
			}
		}

		public GlobalId SegId { get; set; }

		public CwColor RecordColor
		{
			get { return _recordColor; }
			set
			{
				_recordColor = value;
			}
		}

		[SpecField(Text = "Коэффициент запаса")]
		public double SafeCoef
		{
			get
			{
				// Turns a percentage into a multiplier, and a negative value means no margin. For
				// example, 15 becomes 1.15.
				var coef = ElGroupCable._cableInfoService.GetCableSafeCoefToSpec();
				if (coef < 0)
				{
					coef = 1;
				}
				else
				{
					coef = 1 + coef / 100;
				}
				return coef;
			}
		}

		public static CableMeasureUnit MeasureUnit
		{
			get
			{
				return _measureUnit;
			}
			set { _measureUnit = value; }
		}

		[SpecField(Text = "Количество (By user select)")]
		public double SpecCountByUserSelect
		{
			get
			{
				switch (MeasureUnit)
				{
					// Coil mode rounds up to whole boxes. For example, 130 m with 50 per box gives
					// ceil(2.6) = 3, so 150. A non-positive CountPerBox falls back to the plain
					// count, and any other unit throws.
					case CableMeasureUnit.METRE:
						return SpecCount;
					case CableMeasureUnit.COIL:
						if (Db.CountPerBox <= 0)
							return SpecCount;
						var resCount = Math.Ceiling(SpecCount / Db.CountPerBox);
						return resCount * Db.CountPerBox;
					default:
						throw new ArgumentOutOfRangeException();
				}
			}
		}

		[SpecField(Text = "Единица измерения (By user select)")]
		public string SpecCountMeasure
		{
			get
			{
				return "м";
			}
		}
	}
}
