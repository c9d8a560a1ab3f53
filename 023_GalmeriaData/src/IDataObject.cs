/*
 * Contract for one stored object. It has an Id, an order number and a product code, knows its
 * typed source, loads its contents into a given object or into a new instance, reads single field
 * values, builds an Excel row and refreshes itself.
 */
using System.Data.SqlServerCe;
using Galmeria.Reflection;
using Galmeria.Studio.Tree;
using Galmeria.Utils;

namespace Galmeria.Data
{
    public interface IDataObject : IItemObject, IDataSourceProvider, IExportable, Galmeria.Studio.Forms.IPropertyGridImageProvider
    {
        IDataTypedSource DataTypedSource { get; }
        int Id { get; }
        void LoadObject(object objectToLoad, bool isDbCash);
        object LoadValue(bool isNewInstance);
        T LoadObject<T>(bool isNewInstance) where T : class;
        object GetFieldValue(string fieldName);
        int OrderNumber { get; set; }
        int ProductCode { get; set; }
        void ExportToExcel();
        IRow GetExcelRow();
        object GetSqlValue(string value);
        void Refresh();
    }

    /// <summary>
    /// The object collection adds no members to the base item collection.
    /// </summary>
    public interface IDataObjectCollection : IItemCollection<IDataObject>
    {
    }
}
