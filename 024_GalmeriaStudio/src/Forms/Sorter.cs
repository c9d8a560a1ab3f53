using System;
using System.IO;
using System.Linq;
using Galmeria.Studio.Reflection;
using Galmeria.Studio.Tree;

namespace Galmeria.Studio.Forms
{
    /// <summary>
    /// Keeps the order table a user edits (which items come first) in a file: the table is made
    /// anew from what exists now, and the order saved earlier is kept for the items that remain.
    /// </summary>
    public abstract class Sorter<T> where T : SortTableItem
    {
        private T _sortTable;

        /// <summary>The order table of the items as they exist now, in their natural order.</summary>
        protected abstract T CreateNewSortTable();

        public T SortTable
        {
            get { return _sortTable; }
        }

        public event EventHandler SortTableChanged;

        public void RiseSortTableChanged()
        {
            var handler = SortTableChanged;
            if (handler != null)
                handler(this, EventArgs.Empty);
        }

        /// <summary>Reads the saved table, or makes a new one when the file is missing or unreadable.</summary>
        public void Load(string path)
        {
            T table = null;
            if (File.Exists(path))
            {
                try
                {
                    table = ItemSerializer.Serializer.Load(path) as T;
                }
                catch (Exception e)
                {
                    Utils.ExceptionLogger.Log(e);
                }
            }
            _sortTable = table ?? CreateNewSortTable();
            if (_sortTable != null)
                _sortTable.HasChanges = false;
        }

        public void Save(string path)
        {
            if (_sortTable == null)
                return;
            ItemSerializer.Serializer.Save(path, _sortTable);
            _sortTable.HasChanges = false;
        }

        /// <summary>
        /// Adds to the table the items that are new, at the end of their level, and removes those
        /// that no longer exist.
        /// </summary>
        public void UpdateSortTable()
        {
            T fresh = CreateNewSortTable();
            if (fresh == null)
                return;
            if (_sortTable == null)
            {
                _sortTable = fresh;
                return;
            }
            Merge(_sortTable, fresh);
        }

        private static void Merge(IItemComposite current, IItemComposite fresh)
        {
            foreach (var gone in current.Children.Where(c => !fresh.Children.Any(f => f.Name == c.Name)).ToList())
                current.Children.Remove(gone);
            foreach (var item in fresh.Children.ToList())
            {
                var existing = current.Children.FirstOrDefault(c => c.Name == item.Name);
                if (existing == null)
                {
                    fresh.Children.Remove(item);
                    current.Children.Add(item);
                    continue;
                }
                var existingComposite = existing as IItemComposite;
                var freshComposite = item as IItemComposite;
                if (existingComposite != null && freshComposite != null)
                    Merge(existingComposite, freshComposite);
            }
        }
    }
}
