/*
 * Groups the phase threads gathered for one trace container and splits them into per-cable
 * records. Threads are added through AppendThreads, then SeparateThreadsToCabels rebuilds the
 * cable record list by each thread's CabelId and sorts the threads of each record; ClearThreads
 * empties threads, records and segment cable objects together. Equals compares two containers
 * record by record, matched on cable id, and SegmentGroupContainerPair links a container to its
 * trace segment.
 */
using System;
using System.Collections.Generic;
using Galmeria.Acad;
using Galmeria;
using Galmeria.Electrica;
using Galmeria.Reflection;

namespace Galmeria.SCS
{
	public class ScsCableContainer
	{
		private  GlobalId		_acId;
		private  ElPhaseThreadColl _phaseThreads= new ElPhaseThreadColl();
		private  List<ElCabelRecord> _cabelRecords = new List<ElCabelRecord>();
		private  List<Object>   _segmentCabels = new List<Object>();
		private  ElCabelRecord[]  _correspondCabelRecords;
		private  SegmentGroupContainerPair _pair;

		 

		#region public properties
		/// <summary>
		/// Запись в DTF
		/// </summary>
		public GlobalId AcId
		{
			get { return _acId;}
			set{ _acId = value;}
		}

		/// <summary>
		/// Список жил. Нужен для отображения прибиндинга.
		/// </summary>
		[PropertyAttribute(Text="Список жил", ReadOnly=true)]
		public List< ElPhaseThread> PhaseThreadsProp
		{
			get	{	return 	_phaseThreads.PhaseThreads;		}
		}

		public ElPhaseThreadColl PhaseThreads
		{
			get { return _phaseThreads; }
		}

		/// <summary>
		///  Список записей КАБЕЛЕЙ!!!!
		/// </summary>
		[PropertyAttribute(Name="Список кабелей" , ReadOnly=true)]
		public List<ElCabelRecord> CabelRecors
		{
			get	{	return _cabelRecords;		}
		}

		/// <summary>
		/// список кабельных объектов которые принадлежат данному трубопроводу 
		/// </summary>
		public List<object> SegmentCabels
		{
			get {return _segmentCabels; }
		}

		#endregion

		public void			ClearThreads()
		{
			_phaseThreads.PhaseThreads.Clear();
			_cabelRecords.Clear();
			_segmentCabels.Clear();
		}

		internal void AppendThreads(List< ElPhaseThread> portPhaseThreads)
		{
			_phaseThreads.AppendThreads( portPhaseThreads  );
		}

		/// <summary>
		/// Finds the record for a cable id or creates and appends a new one, so repeated calls with
		/// the same id return the same record.
		/// </summary>
		ElCabelRecord GetCabelRecord(  GlobalId cabelId)
		{
			foreach( ElCabelRecord rec in _cabelRecords)
				if( rec.CabelId == cabelId)
					return rec;

			ElCabelRecord newRec = new ElCabelRecord();
			newRec.CabelId = cabelId;
			_cabelRecords.Add(newRec);
			return newRec;
		}

		/// <summary>
		/// Lookup without side effects: unlike GetCabelRecord it returns null when no record has
		/// this id.
		/// </summary>
		public ElCabelRecord IsCabelRecord(  GlobalId cabelId)
		{
			foreach( ElCabelRecord rec in _cabelRecords)
				if( rec.CabelId == cabelId)
					return rec;

			return null;
		}

		/// <summary>
		///  Распределяет жилы по записям кабелей и сортирует жилы каждого кабеля.
		///  </summary>
		public void SeparateThreadsToCabels()
		{
			// Clearing first makes the method rebuild records from scratch; without it, threads
			// would be appended again to records from an earlier call. Example: threads with cable
			// ids A, B, A give two records, A holding two threads and B one.
			_cabelRecords.Clear();

			ElCabelRecord rec;
			foreach( ElPhaseThread thr in  _phaseThreads.PhaseThreads)
			{
				rec = GetCabelRecord( thr.CabelId);
				rec.Threads.AppendThread( thr   );
			}

			foreach( ElCabelRecord rc in _cabelRecords)
				rc.SortThreads();

		}

		public override bool Equals(object obj)
		{
			ScsCableContainer container = obj as ScsCableContainer;
			if (container == null)
				return false;

			// Equal containers need the same number of records and, for each record here, one in
			// the other container with the same cable id whose Equals returns true; the matches
			// are stored in _correspondCabelRecords, which each call overwrites.
			if (_cabelRecords.Count != container._cabelRecords.Count)
				return false;

			_correspondCabelRecords = new ElCabelRecord[_cabelRecords.Count];
			for (int i = 0; i < _cabelRecords.Count; i++)
			{
				ElCabelRecord rec = GetCableRec(_cabelRecords[i].CabelId, container._cabelRecords);
				if (rec == null)
					return false;

				_correspondCabelRecords[i] = rec;
			}

			for (int i = 0; i < _cabelRecords.Count; i++)
				if (!_cabelRecords[i].Equals(_correspondCabelRecords[i]))
					return false;

			return true;
		}


		private ElCabelRecord GetCableRec(GlobalId id, List<ElCabelRecord> cableRecords)
		{
			foreach (ElCabelRecord cableRecord in cableRecords)
				if (cableRecord.CabelId == id)
					return cableRecord;
			return null;
		}

		public override int GetHashCode()
		{
			return base.GetHashCode();
		}

		/// <summary>
		/// Свзанные сегмент-кабелем. 
		/// </summary>
		public SegmentGroupContainerPair Pair
		{
			get { return _pair; }
			set { _pair = value; }
		}
	}

	public class SegmentGroupContainerPair
	{
		ScsTraceSegment _segment;
		ScsCableContainer _container;

		public SegmentGroupContainerPair(ScsTraceSegment seg, ScsCableContainer container)
		{
			_segment = seg;
			_container = container;
		}

		public ScsTraceSegment Segment
		{
			get { return _segment; }
		}

		public ScsCableContainer Container
		{
			get { return _container; }
		}
	}
}
