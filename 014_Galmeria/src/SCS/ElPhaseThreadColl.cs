using System;
using System.Collections.Generic;
using Galmeria.Studio.DataBase;

namespace Galmeria.SCS
{
    /// <summary>
    /// Содержит коллекцию нитей фаз с учетом фазности - для трехфазных цепей нить будет добавлена три раза - по одному разу для каждой из фаз
    /// </summary>
    public class ElPhaseThreadColl
    {
        /// <summary>
        /// This returns the live list, so callers that change it bypass the duplicate check in
        /// AppendThread.
        /// </summary>
        public List<ElPhaseThread> PhaseThreads
        {
            get
            {
                return _phaseThreads;
            }
        }

        /// <summary>
        /// A thread already present by Equals is ignored. A new thread is added Count times, e.g. a
        /// thread with Count 3 takes three entries, one per phase. With Count zero or below,
        /// nothing is added.
        /// </summary>
        public void AppendThread(ElPhaseThread thread)
        {
            foreach (ElPhaseThread elPhaseThread in _phaseThreads)
            {
                if (thread.Equals(elPhaseThread))
                {
                    return;
                }
            }
           
            if (thread.Count == 1)
            {
                _phaseThreads.Add(thread);
                return;
            }
            for (int i = 0; i < thread.Count; i++)
            {
                _phaseThreads.Add(thread);
            }
        }

        /// <summary>
        /// Threads are appended in order, and duplicates inside the argument are skipped the same
        /// way.
        /// </summary>
        public void AppendThreads(List<ElPhaseThread> threads)
        {
            foreach (ElPhaseThread thread in threads)
            {
                AppendThread(thread);
            }
        }

        private List<ElPhaseThread> _phaseThreads = new List<ElPhaseThread>();
    }
}
