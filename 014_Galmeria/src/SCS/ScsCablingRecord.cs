/*
 * Turns an ordered list of trace segments into records of runs through canals. Each segment with
 * positive length, a trace object and a first canal yields a record of type CC, TB, Gutter or
 * NONE. A segment is merged into the previous record when the canal type and DB id match. Only the
 * last record is compared, so input order decides what merges.
 */
using System.Collections.Generic;
using System.Linq;
using Galmeria.Acad;
using Galmeria.SCS.Utility;

namespace Galmeria.SCS
{
	/// <summary>
	/// Запись заведения кабеля в канал
	/// </summary>
	public sealed class ScsCablingRecord
	{
		/// <summary>
		/// Тип канала
		/// </summary>
		public enum CanalTypeEnum
		{
			NONE = 0,
			CC = 1,
			TB = 2,
			Gutter = 3
		}

		/// <summary>
		/// id канала
		/// </summary>
		public int DbId { get; set; }
		/// <summary>
		/// Наименование канала
		/// </summary>
		public string CableName { get; set; }
		/// <summary>
		/// Длина заведения
		/// </summary>
		public double Length { get; set; }
		/// <summary>
		/// Тип канала
		/// </summary>
		public CanalTypeEnum CanalType { get; set; }
	}

	/// <summary>
	/// Создатель записей о заведении кабеля в черни
	/// </summary>
	public static class ScsCablingRecordCreator
	{
		public static List<ScsCablingRecord> CollectSegmentData(List<ITraceSegment> segments)
		{
			List<ScsCablingRecord> res = new List<ScsCablingRecord>();
			foreach (var segment in segments)
			{
				// Segments of zero or negative length, segments without a trace object and
				// segments without canals are skipped. Only the first canal in CanalList is used.
				if (segment.Length <= 0)
					continue;
				var trace = segment.RealTrace as ITraceObject;
				if (trace == null)
					continue;
				if (trace.CanalList.Count == 0)
					continue;
				ScsCanal canal = trace.CanalList[0] as ScsCanal;
				if (canal == null) continue;
				// Each helper returns true once it recognises the type of canal.Db. Unrecognised
				// canals become NONE records with name "-" and id 0.
				if (AddCcCanal(segment, canal, res)) continue;
				if (AddTubeCanal(segment, canal, res)) continue;
				if (AddGutterCanal(segment, canal, res)) continue;
				AddCanal(segment, res);
			}
			return res;
		}

		private static void AddCanal(ITraceSegment traceSegment, List<ScsCablingRecord> res)
		{
			AddByCanalName(res, traceSegment.Length, "-", ScsCablingRecord.CanalTypeEnum.NONE, 0);
		}

		private static bool AddGutterCanal(ITraceSegment traceSegment, ScsCanal canal, List<ScsCablingRecord> res)
		{
			DbGcMountSystem gutter = canal.Db as DbGcMountSystem;
			if (gutter == null) return false;
			int id;
			string nameGoutter = GetGutterName(gutter, out id);
			AddByCanalName(res, traceSegment.Length, nameGoutter, ScsCablingRecord.CanalTypeEnum.Gutter, id);
			return true;
		}

		/// <summary>
		/// Uses the first gutter only. When its DbId is zero or negative the name is "-", although
		/// id keeps that value.
		/// </summary>
		private static string GetGutterName(DbGcMountSystem tubeSystem, out int id)
		{
			string nameTube = "-";
			id = 0;
			if (tubeSystem == null) return nameTube;
			var gutters = tubeSystem.Gutters;
			if (gutters == null || gutters.Count == 0) return nameTube;
			if (gutters[0].Gutter == null) return nameTube;
			id = gutters[0].Gutter.DbId;
			if (id <= 0) return nameTube;
			return gutters[0].Gutter.DbName;
		}

		private static bool AddTubeCanal(ITraceSegment traceSegment, ScsCanal canal, List<ScsCablingRecord> res)
		{
			DbTbMountSystem tube = canal.Db as DbTbMountSystem;
			if (tube == null) return false;
			string nameTube = "-";
			int id = 0;
			if (tube.TubeCanal != null)
			{
				nameTube = tube.TubeCanal.DbName;
				id = tube.TubeCanal.DbId;
			}
			AddByCanalName(res, traceSegment.Length, nameTube, ScsCablingRecord.CanalTypeEnum.TB, id);
			return true;
		}

		private static bool AddCcCanal(ITraceSegment traceSegment, ScsCanal canal,
			List<ScsCablingRecord> res)
		{
			DbCcMountSystem cable = canal.Db as DbCcMountSystem;
			if (cable == null) return false;
			string nameTube = "-";
			int id = 0;
			if (cable.CableCanal != null)
			{
				id = cable.CableCanal.DbId;
				nameTube = cable.CableCanal.DbName;
			}
			AddByCanalName(res, traceSegment.Length, nameTube, ScsCablingRecord.CanalTypeEnum.CC, id);
			return true;
		}

		/// <summary>
		/// Example: tube id 7 with 5 m, then tube id 7 with 3 m, then a gutter with 2 m gives TB/7
		/// at 8 m followed by Gutter at 2 m. Names are not compared, and the same canal met again
		/// after another one starts a new record.
		/// </summary>
		private static void AddByCanalName(IList<ScsCablingRecord> list, double length, string canalName, ScsCablingRecord.CanalTypeEnum canalType, int id)
		{
			ScsCablingRecord last = list.LastOrDefault();
			if (last == null)
			{
				AddNewItem(list, id, canalName, length, canalType);
				return;
			}
			if (last.CanalType == canalType && last.DbId == id)
			{
				last.Length += length;
				return;
			}
			AddNewItem(list, id, canalName, length, canalType);
		}

		private static void AddNewItem(IList<ScsCablingRecord> list, int id, string canalName, double length, ScsCablingRecord.CanalTypeEnum canalType)
		{
			ScsCablingRecord newItem = new ScsCablingRecord
			{
				DbId = id,
				CableName = canalName,
				Length = length,
				CanalType = canalType
			};
			list.Add(newItem);
		}
	}
}
