/*
 * Static helpers that check data objects against a filter string and open an editor dialog for a
 * list of filters. The checks are done by a DataTypeFilter built for the relevant type. The
 * constructor is private, so the class is used only through its static members.
 */
using System.Collections.Generic;
using System;
using Galmeria.Studio.Tree;
using Galmeria.Reflection;

namespace Galmeria.Data
{
    public class DataFieldFilterBuilder
    {
        // Ctor
        private DataFieldFilterBuilder()
        {
        }

        // Public interface
        public static Predicate<IItem> GetFilterDelegate(Type type, string filter)
        {
            DataTypeFilter dtf = new DataTypeFilter(type, filter);
            // The predicate is negated: it returns true when the item does not pass the filter.
            // Items that are not data objects reach Check as null.
            return delegate(IItem dataObj)
            {
                return !dtf.Check(dataObj as IDataObject);
            };
        }

        public static List<DbUgoFilter> EditFilters(Type type, List<DbUgoFilter> filters)
        {
            // A null type returns an empty list without showing the dialog.
            if (type == null) return new List<DbUgoFilter>();
            using (DataFieldFilterEditorForm editor = new DataFieldFilterEditorForm())
            {
                // Creates a temporary instance by full type name, which needs a public
                // parameterless constructor. If that instance implements IRefToDb with a non-null
                // EmptyDbRef, the editor works on that reference's type instead of the given type.
                IRefToDb refToDb = type.Assembly.CreateInstance(type.FullName) as IRefToDb;
                if (refToDb != null && refToDb.EmptyDbRef != null) editor.Type = refToDb.EmptyDbRef.GetType();
                else editor.Type = type;
                editor.Filters = filters;
                editor.ShowDialog();
                // Filters are read back whatever the dialog result, so cancelling still returns
                // the editor's current list.
                return editor.Filters;
            }
        }

        public static bool CheckDataObject(IDataObject dataObj, string filterStr)
        {
            // A null data object never passes.
            if (dataObj == null) return false;
            DataTypeFilter dtf = new DataTypeFilter(dataObj.DataType.Type, filterStr, filterStr);
            return dtf.Check(dataObj);
        }
    }
}
