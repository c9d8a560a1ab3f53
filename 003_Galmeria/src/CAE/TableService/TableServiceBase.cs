/*
 * Loads a set of record tables from XML files in one directory when the component activates, and
 * writes them all back when it deactivates. Derived classes fill the table list by overriding
 * AddTables, which initialize calls. Each table supplies its file name, record type and record
 * list. The table editor works on the same list, and LoadDefaultTable replaces one table's records
 * with those from a companion _source file.
 */
using System;
using System.Collections.Generic;
using Galmeria.ModuleBase;
using Galmeria.Platform.ModuleBase;
using Galmeria.Studio.Utils;
using System.Collections;
using System.IO;

namespace Galmeria.CAE.TableService
{
    public class TableServiceBase : CwComponent, ITableServiceWizard
    {
        [NotCheckedFieldOrPropCwComponent]
        protected string _FilePath;

        [NotCheckedFieldOrPropCwComponent]
        protected List<ICaeColumnInfoTable> _tableList = new List<ICaeColumnInfoTable>();

        [NotCheckedFieldOrPropCwComponent]
        private bool _isModifiedTables;

        public override int initialize()
        {
            // Derived classes must override AddTables, because the base version throws.
            AddTables();
            return base.initialize();
        }

        public override int activate()
        {
            try
            {
                bool isFirst = true;
                foreach (ICaeColumnInfoTable table in _tableList)
                {
                    string path = Path.Combine(_FilePath, table.FileName);
                    if (File.Exists(path) == false)
                        continue;

                    IList lst = TableFile.Open(table.TypeOfRecord, path);
                    // Records are appended to whatever the table already holds.
                    foreach (var item in lst)
                    {
                        table.AddNewRecord(item);
                    }
                    // Only the first empty table not marked ICaeAllowEmptyTable is logged per
                    // activation; the exception is thrown and caught just to hand it to the
                    // logger.
                    if (lst.Count == 0 && isFirst && (!(table is ICaeAllowEmptyTable)))
                    {
                        isFirst = false;
                        try
                        {
                            throw new Exception(string.Format("File: {0} Table: {1} Record count: {2}", _FilePath, table.FileName, lst.Count));
                        }
                        catch (Exception ex)
                        {
                            ExceptionLogger.Log(ex, "Загрузка таблиц TableServiceBase");
                        }
                    }

                }
            }
            catch (Exception exc)
            {
                // A failure stops loading the remaining tables, but activation still completes.
                ExceptionLogger.Log(exc, "Загрузка таблиц TableServiceBase");
            }
            return base.activate();
        }

        public override int deactivate()
        {
            (this as ITableServiceWizard).Save();
            return base.deactivate();
        }

        public void ShowTableEditor()
        {
            using (TableEditor lTableEdit = new TableEditor(_tableList, this))
            {
                lTableEdit.ShowDialog();
            }
        }

        protected virtual void AddTables()
        {
            throw new Exception("Method not implemented");
        }

        public List<ICaeColumnInfoTable> TableList { get { return _tableList; } }

        /// <summary>
        /// Calls to this method are kept only when DEBUG is defined.
        /// </summary>
        [System.Diagnostics.Conditional("DEBUG")]
        private void SetModified()
        {
            _isModifiedTables = true;
        }

        public void Save()
        {
            foreach (ICaeColumnInfoTable table in _tableList)
            {
                // Every table is written, including empty ones, overwriting the files read in
                // activate.
                TableFile.Save(table.TypeOfRecord, table.RecordList, Path.Combine(_FilePath, table.FileName));
            }
        }

        void ITableServiceWizard.LoadDefaultTable(ICaeColumnInfoTable table)
        {
            // For rooms.xml the source file is rooms_source.xml in the same directory.
            string sourceFileName = Path.GetFileNameWithoutExtension(table.FileName) + "_source" + ".xml";
            string sourceFilePath = Path.Combine(_FilePath, sourceFileName);
            try
            {
                // Without a source file the current records stay unchanged.
                if (File.Exists(sourceFilePath) == false)
                    return;

                // Cleared before reading, so if the read fails the table is left empty and the
                // error is logged with the source path.
                table.RecordList.Clear();
                IList lst = TableFile.Open(table.TypeOfRecord, sourceFilePath);
                foreach (var item in lst)
                {
                    table.AddNewRecord(item);
                }
            }
            catch (Exception ex)
            {
                string caption = string.Format("Невозможно считать файл:{0}", sourceFilePath);
                ExceptionLogger.Log(ex, caption);
            }
        }
    }
}
