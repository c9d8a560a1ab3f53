/*
 * Contract for one opened data store inside a domain. It reaches a typed source per data type, and
 * loads, saves and selects objects by id, type, predicate or filter string. It also opens from a
 * path and lets the user pick an object through many UserSelect overloads. A source carries UI
 * state, such as the last selected typed source and the form title, and DataBaseType records its
 * storage format. BeginUpdateTypedSources and EndUpdateTypedSources form a begin and end pair.
 */
using System;
using System.Collections.Generic;
using System.Data.SqlServerCe;
using Galmeria.Studio;
using Galmeria.Studio.Tree;
using System.Windows.Forms;

namespace Galmeria.Data
{
    public interface IDataSource : IItemComposite, IPersistent, ICheckable, IDataSourceProvider
    {
        IDataTypedSource GetDataTypedSource(IDataType type);

        object GetSqlValue(string fieldName, string tableName, int id);

        IDataDomain DataDomain { get; }
        IDataTypedSourceCollection DataTypedSources { get; }
        IDataAssembly DataAssembly { get; }

        /// <summary>
        /// The UserSelect overloads combine up to four inputs: the types to offer (a Type, a Type
        /// array or T), a filter (Predicate&lt;T&gt;, UserSelectPredicate or a filter string), a
        /// TreeState, and a NewFiltredObjectDelegate. Most of them end with dbId, which is -1 when
        /// omitted.
        /// </summary>
        IDataObject UserSelect();
        IDataObject UserSelect(Type type, int dbId = -1);
        IDataObject UserSelect<T>() where T : class;
        IDataObject UserSelect<T>(Predicate<T> predicate) where T : class;
        IDataObject UserSelect<T>(Predicate<T> predicate, NewFiltredObjectDelegate newFiltredObjectDelegate, int dbId = -1) where T : class;
        IDataObject UserSelect(TreeState state);
        IDataObject UserSelect(Type type, TreeState state, int dbId = -1);
        IDataObject UserSelect(Type[] types, int dbId = -1);
        IDataObject UserSelect<T>(TreeState state) where T : class;
        IDataObject UserSelect<T>(Predicate<T> predicate, TreeState state) where T : class;
        IDataObject UserSelect<T>(Predicate<T> predicate, TreeState state, NewFiltredObjectDelegate newFiltredObjectDelegate, int dbId = -1) where T : class;
        IDataObject UserSelect<T>(string filter) where T : class;
        IDataObject UserSelect(Type type, string filter, int dbId = -1);
        IDataObject UserSelect(Type type, string filter, TreeState state, int dbId = -1);
        IDataObject UserSelect(Type[] types, TreeState state, int dbId = -1);
        IDataObject UserSelect(Type[] types, UserSelectPredicate predicate, int dbId = -1);
        IDataObject UserSelect(UserSelectPredicate predicate, int dbId = -1);
        IDataObject UserSelect(UserSelectPredicate predicate, TreeState state, int dbId = -1);
        IDataObject UserSelect(Type type, UserSelectPredicate predicate, TreeState state, int dbId = -1);
        IDataObject UserSelect(Type type, UserSelectPredicate predicate, int dbId = -1);

        IDataObject UserSelect(UserSelectPredicate predicate, NewFiltredObjectDelegate newFiltredObjectDelegate, int dbId = -1);
        IDataObject UserSelect(UserSelectPredicate predicate, TreeState state, NewFiltredObjectDelegate newFiltredObjectDelegate, int dbId = -1);
        IDataObject UserSelect(Type type, UserSelectPredicate predicate, TreeState state, NewFiltredObjectDelegate newFiltredObjectDelegate, int dbId = -1);
        /// <summary>
        /// The widest overload, which takes a second UserSelectPredicate, commonPredicate, next to
        /// the main predicate.
        /// </summary>
        IDataObject UserSelect(Type type, UserSelectPredicate predicate, TreeState state, NewFiltredObjectDelegate newFiltredObjectDelegate, UserSelectPredicate commonPredicate, int dbId = -1);
        IDataObject UserSelect(Type type, UserSelectPredicate predicate, NewFiltredObjectDelegate newFiltredObjectDelegate, int dbId = -1);
        
        /// <summary>
        /// SaveObject writes an object under an id. Of the LoadObject overloads, the two taking a
        /// type return the loaded object, while the one taking an existing object fills it and
        /// returns a bool.
        /// </summary>
        void SaveObject<T>(T objectToSave, int id) where T : class;
        object LoadObject(Type type, int id, bool isNewInstance);
        T LoadObject<T>(int id, bool isNewInstance) where T : class;
        bool LoadObject(object obj, int id, bool isDbCash);
        /// <summary>
        /// LoadTypedSource either fills a collection supplied by the caller or returns an array.
        /// </summary>
        void LoadTypedSource<T>(ICollection<T> collectionToLoad) where T : class;
        T[] LoadTypedSource<T>() where T : class;

        /// <summary>
        /// Select accepts three kinds of filter: a pair of filter and sort strings, a
        /// Predicate&lt;T&gt;, or an IDataFilter, which supplies both strings and the sort items.
        /// </summary>
        T[] Select<T>(string filter, string sort) where T : class;
        T[] Select<T>(Predicate<T> predicate) where T : class;
        T[] Select<T>(IDataFilter filter) where T : class;
        void AcceptChanges();
        DataBaseType DataBaseType { get; set; }
        string GetTableName(Type type);
        string GetTableText(Type type);

        /// <summary>
        /// The two-argument Open lacks the loadOnlyInformationTable flag that the three-argument
        /// overload takes.
        /// </summary>
        void Open(string path, bool needModifyTables);
        void Open(string path, bool loadOnlyInformationTable, bool needModifyTables);
        bool HideEmptyTable { get; set; }
        bool IsEnableEditMultypleObjects { get; set; }
        IDataTypedSource LastSelectedTypedSource { get; set; }
        bool IsUpdatable { get; set; }
        void SetDatabaseFormTitle(string text);
        void SetDefaultDatabaseFormTitle();

        void BeginUpdateTypedSources();
        void EndUpdateTypedSources();
    }
    /// <summary>
    /// Declared order gives Xml 0, Mdb 1, Unknown 2 and Sdf 3.
    /// </summary>
    public enum DataBaseType
    {
        Xml,
        Mdb,
        Unknown,
        Sdf
    }

    public interface IDataSourceCollection : IItemCollection<IDataSource>
    {
    }
}
