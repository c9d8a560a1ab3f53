/*
 * Orders thread labels by ascending Id, returning zero for equal Ids, through an explicit
 * IComparer implementation usable by sorting methods.
 */
using System.Collections.Generic;

namespace Galmeria.SCS
{
    /// <summary>
    /// Компаратор для сравнения типов резьб
    /// </summary>
    public class ThreadTypeEnumComparer : IComparer<ThreadLabel>
    {
        #region Implementation of IComparer<in ThreadType>

        int IComparer<ThreadLabel>.Compare(ThreadLabel x, ThreadLabel y)
        {
            if (x.Id == y.Id) return 0;
            return x.Id.CompareTo(y.Id);
        }

        #endregion
    }
}
