/*
 * Holds one phase thread of a cable: the owning source id, the cable id, a phase label, a count
 * and a thread id. Equality compares phase, source, cable and thread id but ignores Count. The
 * hash uses only the phase and thread id, so equal instances share a hash and instances can serve
 * as keys in hashed collections.
 */
using Acad = Galmeria.Acad;
using Reflection = Galmeria.Reflection;

namespace Galmeria.SCS
{
    public class ElPhaseThread
    {
        Acad.GlobalId _ownerId;
        Acad.GlobalId _cabelId;
        /// <summary>
        /// Defaults to 1, the value kept by the three-argument constructor.
        /// </summary>
        int _count = 1;
        ThreadLabel _phase = ThreadLabel.A;

		/// <summary>
		/// Here and in the four-argument constructor, ThreadId is left at 0.
		/// </summary>
		public ElPhaseThread(Acad.GlobalId ownerId, Acad.GlobalId cabelId, ThreadLabel phase)
		{
			_ownerId = ownerId;
			_cabelId = cabelId;
			_phase = phase;
		}

		public ElPhaseThread(Acad.GlobalId ownerId, Acad.GlobalId cabelId, ThreadLabel phase, int count)
        {
            _ownerId = ownerId;
            _cabelId = cabelId;
            _phase = phase;
			_count = count;
        }

        public ElPhaseThread(Acad.GlobalId ownerId, Acad.GlobalId cabelId, ThreadLabel phase, int count, int threadId)
        {
            _ownerId = ownerId;
            _cabelId = cabelId;
            _phase = phase;
            _count = count;
            ThreadId = threadId;
        }
        
        public int Count
        {
            get { return _count; }
            set { _count = value; }
        }

        [Reflection.Property(Text = "Фаза")]
        public ThreadLabel Phase
        {
            get { return _phase; }
            set { _phase = value; }
        }

        public Acad.GlobalId SourceId
        {
            get { return _ownerId; }
            set { _ownerId = value; }
        }

        public Acad.GlobalId CabelId
        {
            get { return _cabelId; }
            set { _cabelId = value; }
        }

        public int ThreadId
        {
            get;
            set;
        }

        /// <summary>
        /// Count is not compared, so two threads that differ only in count are equal.
        /// </summary>
        public override bool Equals(object obj)
        {
            ElPhaseThread source = obj as ElPhaseThread;
            if (source == null)
                return false;

            if (Phase != source.Phase)
                return false;

            if (SourceId != source.SourceId)
                return false;

            if (CabelId != source.CabelId)
                return false;

            if (ThreadId != source.ThreadId)
                return false;

            return true;
        }

        /// <summary>
        /// Uses a subset of the fields that Equals compares, so objects that compare equal always
        /// get the same hash.
        /// </summary>
        public override int GetHashCode()
        {
            return (Phase.GetHashCode() * 397) ^ ThreadId;
        }
    }


}
