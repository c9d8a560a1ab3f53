/*
 * Holds two specification helpers. One is a database-bound record for tray covers and partitions,
 * with a settable id, a length count, a safety factor shared by all instances and a flag for
 * counting in pieces. The other is a cable record that keeps a cable id and a thread collection,
 * lists phases in thread order, and compares records by their phase sequence.
 */
using System.Collections.Generic;
using Galmeria.Acad;
using Galmeria.CAE;
using Galmeria.Data;
using Galmeria.Kit;
using Galmeria.Reflection;
using Galmeria.SCS.DbObjects;
using Galmeria.Utils;
using System;
using Galmeria.Electrica;

namespace Galmeria.SCS
{
    #region SpecGutterSupplementRefToDb

    [SpecTable(Text = "Лотки (крышки, перегородки)", Category = "Оборудование системы кабельных каналов")]
    public class SpecGutterSupplementRefToDb : RefToDbObject, IDbSpecificationObject, IDbIdProvider
    {
        protected override IDbObject EmptyDbRef()
        {
            // An unset database reference falls back to the DbScsGutterSupplement empty object.
            return DbScsGutterSupplement.EmptyObjRef;
        }

        [SpecField(Text = "Привязка к БД")]
        public new DbScsGutterSupplement Db
        {
            get { return DbRef as DbScsGutterSupplement; }
        }

        #region IDbSpecificationObject Members

        public bool IsSpec
        {
            get
            {
                return true;
            }
            set { }
        }

        /// <summary>
        /// -1 until DbId is set, and GetDbId returns this value.
        /// </summary>
        private int _dbId = -1;

        public int DbId
        {
            get
            {
                return _dbId;
            }
            set
            {
                _dbId = value;
            }
        }

        protected override int GetDbId()
        {
            return DbId;
        }

        public List<IDbSpecificationObject> ChildReportObjects
        {
            // A new empty list each time, so this record has no child report objects.
            get { return new List<IDbSpecificationObject>(); }
        }

        private double _specCount = 1.0;

        [SpecField(Text = "Длина, м")]
        public double SpecCount
        {
            get { return _specCount; }
            set { _specCount = value; }
        }

        /// <summary>
        /// Static, so the SafeCoef setter on any instance changes the factor for every record.
        /// </summary>
        private static double _safeCoef = 1.0;

        public static void SetSafeCoef(double coef)
        {
            // A negative percentage gives 1.0; otherwise 10 gives 1.1 and 0 gives 1.0.
            if (coef < 0.0)
            {
                _safeCoef = 1.0;
                return;
            }
            _safeCoef = 1.0 + coef / 100.0;
        }

        [SpecField(Text = "Коэффициент запаса")]
        public double SafeCoef
        {
            get { return _safeCoef; }
            set { _safeCoef = value; }
        }

        [SpecField(Text = "Измеряется в шт.")]
        public bool IsSingleUnit
        {
            get
            {
                // Partitions and glued covers are measured by length, so they give false; other
                // covers and other kinds give true.
                switch (Db.CanalSupplement)
                {
                    case ScsCanalSupplementEnum.PARTITION:
                        return false;
                    case ScsCanalSupplementEnum.COVER:
                        switch (Db.CoverType)
                        {
                            case ScsGcCoverType.WITH_GLUE:
                                return false;
                        }
                        break;
                }
                return true;
            }
        }


        #endregion
    }
    #endregion SpecGutterSupplementRefToDb

    #region ElCabelRecord

    public class ElCabelRecord
    {
        #region Members

        GlobalId _cabelId;

        private ElPhaseThreadColl _threads = new ElPhaseThreadColl();
        #endregion Members

        #region Properties

        public GlobalId CabelId
        {
            get { return _cabelId; }
            set { _cabelId = value; }
        }

        public ElPhaseThreadColl Threads
        {
            get { return _threads; }
        }

        [Property(Text = "Список жил", ReadOnly = true)]
        public List<ElPhaseThread> PhaseThreads
        {
            get { return _threads.PhaseThreads; }
        }

        public List<ThreadLabel> Phases
        {
            get
            {
                // Returns phases in current thread order in a new list, so SortThreads changes the
                // order seen here.
                List<ThreadLabel> phases = new List<ThreadLabel>();
                foreach (ElPhaseThread thread in PhaseThreads)
                {
                    phases.Add(thread.Phase);
                }
                return phases;
            }
        }

        public void SortThreads()
        {
            // Sorts the shared thread list in place, so Equals, which compares by position,
            // depends on whether both records were sorted.
            _threads.PhaseThreads.Sort(new ScsPhaseThreadSorter());
        }

        #endregion Properties

        #region Methods

        #region class override

        public override bool Equals(object obj)
        {
            ElCabelRecord rec = obj as ElCabelRecord;

            if (rec == null) return false;

            // Records are equal when their phases match one by one; CabelId is ignored, so cables
            // with different ids but phase order A,B,C are equal, and C,B,A is not.
            if (PhaseThreads.Count != rec.PhaseThreads.Count)
            {
                return false;
            }
            for (int i = 0; i < PhaseThreads.Count; i++)
            {
                if (PhaseThreads[i].Phase != rec.PhaseThreads[i].Phase)
                {
                    return false;
                }
            }
            return true;
        }

        public override int GetHashCode()
        {
            return base.GetHashCode();
        }

        #endregion class override

        #endregion Methods
    }
    #endregion ElCabelRecord
}
