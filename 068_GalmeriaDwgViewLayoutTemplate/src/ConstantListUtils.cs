using Galmeria.Collections.WriteProtected.Constant.List;

namespace Galmeria.DwgViewLayoutTemplate
{
    /// <summary>
    /// Hash of a list's contents (059 has no ConstantListUtils). The element hashes are summed, so the result does not
    /// depend on the order: it agrees both with SequenceEqual and with SequenceContainsSameElements.
    /// </summary>
    internal static class ConstantListUtils
    {
        public static int GetHashCode<T>(ConstantList<T> list)
        {
            var hash = list.Count;
            foreach (var item in list)
                hash = unchecked(hash + (item is null ? 0 : item.GetHashCode()));

            return hash;
        }
    }
}
