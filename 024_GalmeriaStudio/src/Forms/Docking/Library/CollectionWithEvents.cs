/*
 * Turns CollectionBase's protected change hooks into public events, so owners can watch a
 * collection from outside. Clearing, inserting and removing each raise one event before the change
 * and one after it. A hook with no handler attached does nothing.
 */
using System.Collections;

namespace Galmeria.Studio.Forms
{
    public delegate void CollectionClear();

    public delegate void CollectionChange(int index, object value);

    /// <summary>
    /// A collection that tells before and after each change (the base of the docking and tab collections).
    /// </summary>
    public class CollectionWithEvents : CollectionBase
    {
        public event CollectionClear Clearing;
        public event CollectionClear Cleared;
        public event CollectionChange Inserting;
        public event CollectionChange Inserted;
        public event CollectionChange Removing;
        public event CollectionChange Removed;

        protected override void OnClear()
        {
            if (Clearing != null) Clearing();
        }

        protected override void OnClearComplete()
        {
            if (Cleared != null) Cleared();
        }

        /// <summary>
        /// CollectionBase calls this before storing the item, so an exception from an Inserting
        /// handler stops the insert.
        /// </summary>
        protected override void OnInsert(int index, object value)
        {
            if (Inserting != null) Inserting(index, value);
        }

        protected override void OnInsertComplete(int index, object value)
        {
            if (Inserted != null) Inserted(index, value);
        }

        protected override void OnRemove(int index, object value)
        {
            if (Removing != null) Removing(index, value);
        }

        protected override void OnRemoveComplete(int index, object value)
        {
            if (Removed != null) Removed(index, value);
        }
    }
}
