using System.Collections.Generic;

namespace Galmeria.SCS
{
    /// <summary>
    /// Упорядочивает жилы по идентификатору фазы
    /// </summary>
    public class ScsPhaseThreadSorter : IComparer<ElPhaseThread>
    {
        /// <summary>
        /// Orders cores by ascending phase Id; neither core nor its Phase may be null.
        /// </summary>
        int IComparer<ElPhaseThread>.Compare(ElPhaseThread x, ElPhaseThread y)
        {
            return x.Phase.Id.CompareTo(y.Phase.Id);
        }
    }
}
