/*
 * Gives typed access to WindowDetail objects kept in the inherited List: each member forwards
 * directly to it, with Add also returning its argument so callers can chain.
 */
namespace Galmeria.Studio.Forms.Docking
{
    public class WindowDetailCollection : CollectionWithEvents
    {
        public WindowDetail Add(WindowDetail value)
        {
            List.Add(value);
            return value;
        }

        public void AddRange(WindowDetail[] values)
        {
            // Adds in array order through Add, so duplicates are kept.
            foreach (WindowDetail val in values)
                Add(val);
        }

        public void Remove(WindowDetail value)
        {
            List.Remove(value);
        }

        public void Insert(int index, WindowDetail value)
        {
            List.Insert(index, value);
        }

        public bool Contains(WindowDetail value)
        {
            return (List.Contains(value));
        }

        public WindowDetail this[int index]
        {
            get
            {
                // The indexer is read-only, and the as cast yields null rather than throwing if a
                // stored item is not a WindowDetail.
                return List[index] as WindowDetail;
            }
        }

        public int IndexOf(WindowDetail value)
        {
            return List.IndexOf(value);
        }
    }
}
