/*
 * Declares the contract for a source of data objects of one data type, covering lookup by integer
 * id, loading into a supplied instance, a list or an array, saving, cloning, selection by filter
 * and sort strings, Excel import, and removal with or without confirmation. IExportable supplies
 * the data type and the objects to export, and IDbConverter pairs a conversion over a whole typed
 * source with a priority level. The keyed collection finds a source either by CLR Type or by data
 * type.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlServerCe;
using Galmeria.Reflection;
using Galmeria.Studio;
using Galmeria.Studio.Forms;
using Galmeria.Studio.Tree;
using Galmeria.Utils;
using IDbConnection=System.Data.IDbConnection;

namespace Galmeria.Data
{
    public delegate void NewFiltredObjectDelegate(object obj);

    public interface IDataTypedSource : IItemComposite, IDataSourceProvider, IExportable
    {
        /// <summary>
        /// Objects are addressed by an integer id, the same key that SaveObject and LoadObject
        /// take.
        /// </summary>
        IDataObject GetDataObject(int id);

        IDataObjectCollection DataObjects { get; }

        IDataAssembly DataAssembly { get; }

        bool Visible { get;  }

        IDataObject LastSelectedDataObject { get; set; }

        /// <summary>
        /// Показывает диалоговое окно для выбора объекта
        /// </summary>
        IDataObject UserSelect();

        /// <summary>
        /// Сохраняет объект с указанным идентификатором
        /// </summary>
        void SaveObject(object objectToSave, int id);
        
        /// <summary>
        /// Создает копию объект
        /// </summary>
        IDataObject CloneDataObject(IDataObject dataObjectForClone);

        /// <summary>
        /// Загружает объект в заготовку
        /// </summary>
        void LoadObject(object objectToLoad, int id, bool isDbCash);

        /// <summary>
        /// Загружает объекты в коллекцию
        /// </summary>
        void LoadTypedSource(IList collectionToLoad);

        /// <summary>
        /// Загружает объекты в массив
        /// </summary>
        object[] LoadTypedSource();

        /// <summary>
        /// Применяет измения в источнике данных 
        /// </summary>
        void AcceptChanges();

        /// <summary>
        /// Выбирает объекты из базы данных
        /// </summary>
        IDataObject[] Select(string filter, string sort);

        /// <summary>
        /// Declared as a plain EventHandler, so handlers get only the sender and an EventArgs, with
        /// no detail of what changed.
        /// </summary>
        event EventHandler DataTableChanged;

        void ImportFromExcel();

        List<IRow> GetExcelRows();

        /// <summary>
        /// Takes rows in the same IRow list form that GetExcelRows and IDataType.GetExcelHeader
        /// return, and reports the outcome through an import-export log instead of a simple success
        /// flag.
        /// </summary>
        IImportExportLog ImportFromExcelRows(List<IRow> rows);

        IDataObject AddNewDataObject();

        void Clear();

        void ClearWithConfirmation();
        
        bool RemoveDataObjectWithConfirmation(IDataObject dataObject);

        bool RemoveDataObject(IDataObject dataObject);

        void RemoveSqlColumn(string oldName);
    }

    public interface IDataTypedSourceCollection : IItemCollection<IDataTypedSource>, IList<IDataTypedSource>, ICollection<IDataTypedSource>, IEnumerable<IDataTypedSource>
    {
        IDataTypedSource this[Type type] { get; }

        IDataTypedSource this[IDataType dataType] { get; }
    }

    public delegate bool UserSelectPredicate(object obj);

    public interface IExportable : IItem
    {
        IDataType DataType { get; }

        int GetExportableObjectsCount();

        IDataObject[] GetExportableDataObjects();
    }

    /// <summary>
    /// Receives the data source, a dictionary that pairs each field with an old-field-name
    /// attribute, and a progress state to report to while converting.
    /// </summary>
    public delegate void OldFieldConverterDelegate(IDataSource dataSource, Dictionary<IDataField, DataOldFieldNameAttributeBase> converters, IProgressState progressState);

    public interface IDbConverter
    {
        void Convert(IDataTypedSource dataTypedSource);

        int PriorityLevel { get; }
    }
}
