/*
 * Contract for the top tree item of a database. It holds data domains and a model, and adds
 * sources, finds a source by file name and lists the sources of an assembly. It also opens, saves
 * and accepts changes, and tracks the last selected domain. It works with external sources through
 * ExportFromExternal and with Excel rows through the row methods.
 */
using System;
using System.Collections.Generic;
using Galmeria.Studio.Tree;
using System.Collections.ObjectModel;
using Galmeria.Utils;
using Galmeria.Studio;

namespace Galmeria.Data
{
    public interface IDataBase : IItemComposite
    {
        IDataDomainCollection DataDomains { get; }

        IDataModel DataModel { get; }
        void AcceptChanges();
        IDataSource AddDataSource(IDataSource dataSource);
        void Save();
        void Open();
        IDataSource FindSourceByFileName(string fileName);

        /// <summary>
        /// Метод, возвращающий массив DataSource, для заданной сборки данных.
        /// </summary>
        /// <param name="assembly">Сборка, источники которой нужно получить.</param>
        /// <returns>Массив DataSource-ов, которые соответствуют этой сборке DataAssembly.</returns>
        IDataSource[] GetSources(System.Reflection.Assembly assembly);

        IDataAssembly GetDataAssembly(System.Reflection.Assembly assembly);

        /// <summary>
        /// Three overloads: the form taking a list returns nothing, while the single-destination
        /// form and the form filtered by an IDataType return the objects as a list.
        /// </summary>
        void ExportFromExternal(IList<IDataSource> destination);
        List<IDataObject> ExportFromExternal(IDataSource destination);
        List<IDataObject> ExportFromExternal(IList<IDataSource> destination, IDataType dataType);
        ObservableCollection<IDataSource> ExternalSources { get; }
        IDataDomain LastSelectedDataDomain { get; set;}

        /// <summary>
        /// GetExcelRows and GetExcelHeaders each read rows for a source and a type.
        /// ExportFromExcelRows takes such rows back and reports through an IImportExportLog.
        /// </summary>
        List<IRow> GetExcelRows(IDataSource dataSource, Type type);
        IImportExportLog ExportFromExcelRows(IDataSource dataSource, Type type, List<IRow> rows);
        List<IRow> GetExcelHeaders(IDataSource dataSource, Type type);
        List<IDataType> GetAllDataTypes();
    }
}
