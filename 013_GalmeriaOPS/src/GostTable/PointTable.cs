/*
 * Lookup table for point detectors. Given a height, it finds the record whose height range
 * contains it and returns that record's sensor spacing, wall distance and control area as a
 * PointValue. The file name, table name, description and table type are fixed at construction.
 */
using System.Xml.Serialization;
using Galmeria.CAE;
using Galmeria.CAE.TableService;

namespace Galmeria.OPS.GostTable
{
	/// <summary>
	/// Таблица айдисных таблиц точечных извещателей
	/// </summary>
	public class PointTable : ArgValTable<double, PointValue, PointSensorRecord>, IOpsTable, ICaeColumnInfoTable
	{
		#region Поля

		/// <summary>
		/// тип таблицы
		/// </summary>
		private OpsTableEnum _tableType;

		#endregion

		public PointTable(string fileName, string tableName, string tableDescription, OpsTableEnum tableType)
		{
			FileName = fileName;
			TableName = tableName;
			Description = tableDescription;
			_tableType = tableType;
		}

		#region IOpsTable Members

		public OpsTableEnum TableType
		{
			get { return _tableType; }
		}
		#endregion

		#region IArgValTable<double,PointValue> Members

		/// <summary>
		/// Ranges are open at HeightFrom and closed at HeightTo, and the first matching record in
		/// list order wins. With records 0–3.5 and 3.5–6, an argument of 3.5 hits the first record
		/// and 0 hits neither, which throws. An empty table throws with its own message.
		/// </summary>
		public override PointValue GetValue(double arg)
		{
			if (RecordList.Count == 0)
				throw new RecordNotFoundException(string.Format("В таблице '{0}' нет записей", this));
			foreach (var record in RecordList)
			{
				if (arg > record.HeightFrom && arg <= record.HeightTo)
				{
					return CreateNewRecord(record);
				}
			}
			throw new RecordNotFoundException(string.Format("В таблице '{0}' не найдено запись со значением '{1}'", this, arg));
		}

		/// <summary>
		/// Copies the three values into a fresh PointValue, with ControlSquare becoming
		/// ControlArea.
		/// </summary>
		private PointValue CreateNewRecord(PointSensorRecord record)
		{
			return new PointValue
			{
				BetweenSensors = record.BetweenSensors,
				BetweenSensorAndWall = record.BetweenSensorAndWall,
				ControlArea = record.ControlSquare
			};
		}
		#endregion

	}
}
