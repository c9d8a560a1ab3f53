/*
 * Groups group cables into threaded-cable summaries, each keyed by a segment id together with the
 * cable's thread data. It then binds each summary to a database wire through a cable output.
 * AppendCable and the public GetThreadedCable both build the thread data and go through the
 * private lookup, which finds an existing summary or creates one. LoadDbCables only visits
 * summaries already in the list, so it has to run after the cables are appended. GetSafeFider
 * walks from a cable output's feeder along cable-slave masters to pick the feeder to use.
 */
using System;
using System.Collections.Generic;
using Galmeria.Acad;
using Galmeria.SCS;

namespace Galmeria.CAE
{
	public class ElCableSummary
	{
		private GlobalId _cableId;

		public GlobalId CableId
		{
			get
			{
				return _cableId;
			}
			set
			{
				_cableId = value;
			}
		}

		private List<ElThreadedCable> _cableList = new List<ElThreadedCable>();
		private ScsCableOut _cableOut;

		public List<ElThreadedCable> CableList
		{
			get
			{
				return _cableList;
			}
		}

		/// <summary>
		/// The lookup adds a new summary when no key matches, so the cable is always filed under
		/// some summary, either an existing one or a new one.
		/// </summary>
		public void AppendCable(ElGroupCable cabel, GlobalId segId)
		{
			ScsCableThreadData threadData = cabel.BuildThreadData();
			ElThreadedCable threadedCable = GetThreadedCable(threadData, segId);

			if (threadedCable == null)
			{
				return;
			}
			threadedCable.Segments.Add(cabel);
		}

		public ElThreadedCable GetThreadedCable(ElGroupCable cabel)
		{
			ScsCableThreadData threadData = cabel.BuildThreadData();
			GlobalId segId = new GlobalId();
			// The segment id stays a default GlobalId unless the selection is manual, so
			// automatically selected cables with equal thread data share one summary whatever
			// their trace.
			if (cabel.SelectionType == CableSelectionType.MANUAL)
				segId = cabel.TraceSegment.RealTrace.AcId;
			return GetThreadedCable(threadData, segId);
		}

		/// <summary>
		/// Возвращает сводную информацию кабеля
		/// </summary>
		/// <param name="cabThreadData">информация от кабеля ядерного</param>
		/// <returns></returns>
		private ElThreadedCable GetThreadedCable(ScsCableThreadData cabThreadData, GlobalId segId)
		{
			// Linear search: an entry matches only when both its SegId and its thread data
			// (compared with Equals) match.
			foreach (ElThreadedCable item in _cableList)
			{
				if ((item.SegId == segId) && (item.ThreadData.Equals(cabThreadData)))
				{
					return item;
				}
			}
			
			// The new summary is kept in the list, so a later call with the same key returns this
			// instance.
			ElThreadedCable newThreadCable = new ElThreadedCable(this);
			newThreadCable.ThreadData = cabThreadData;
			newThreadCable.SegId = segId;
			_cableList.Add(newThreadCable);
			return newThreadCable;
		}

		public void LoadDbCables(ScsCableOut cableOut)
		{
			// The output is stored before the loop because SetDbCabel reads it through CabelOut.
			_cableOut = cableOut;

			foreach (ElThreadedCable item in _cableList)
			{
				SetDbCabel(item);
			}
		}

		
		private void SetDbCabel(ElThreadedCable cabel)
		{
			// The reference is cleared first, so when there is no active ElWire source it stays
			// null.
			cabel.CableRef = null;

			Data.IDataSource source = Data.AddIn.GetActiveSource(typeof(Galmeria.Electrica.ElWire));
			if (source == null) return;

			cabel.CableRef = this.CabelOut.GetCabelRef(cabel.ThreadData, cabel.SegId);

			// Looks up the wire by the reference's CabelDbId; DbWire is assigned only when an
			// object is found.
			Data.IDataObject item = source.DataTypedSources[typeof(Galmeria.Electrica.ElWire)].GetDataObject(cabel.CableRef.CabelDbId);
			if (item != null)
				cabel.CableRef.DbWire = item.Object;
		}

		public ScsCableOut CabelOut
		{
			get
			{
				return _cableOut;
			}
		}


		string _summaryOutName = "";
		/// <summary>
		/// Имя группы аппаратов (для отчета)
		/// </summary>
		public string SummaryOutName
		{
			get { return _summaryOutName; }
			set { _summaryOutName = value; }
		}


		/// <summary>
		/// Each failed step falls back to the given feeder. The search stops at a feeder with
		/// HasSafeElement, otherwise it recurses through the slave's master output.
		/// </summary>
		public static CaeFider GetSafeFider(ScsCableOut scsCableOut, CaeFider fider)
		{
			if (scsCableOut == null) return fider;
			CaeFider cableFider = scsCableOut.ParentObject as CaeFider;
			if (cableFider == null) return fider;
			// Stops when the chain leads back to the given feeder.
			if (CaeFider.ReferenceEquals(cableFider, fider)) return fider;

			if (cableFider.HasSafeElement)
				return cableFider;

			AcadNode node = cableFider.MainAcadNodeOwner as AcadNode;
			if (node == null) return fider;
			ScsCableSlave cableSlave = node.GetChild<ScsCableSlave>(typeof(ScsCableSlave));
			if (cableSlave == null) return fider;
			if (cableSlave.Master is ScsCableOut)
				return GetSafeFider(cableSlave.Master as ScsCableOut, fider);
			return fider;
		}
	}

}
