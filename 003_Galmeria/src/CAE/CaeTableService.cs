/*
 * Keeps a list of file-backed column-info tables, loads every table when the component is
 * activated and writes every table back after the editing wizard closes. Each generic table reads
 * and writes its records through TableFile using its record type T, and holds them in one list
 * that is exposed both as a plain IList and as a typed List<T>.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using Galmeria.Common;
using Galmeria.ModuleBase;
using Galmeria.Platform.ModuleBase;
using Galmeria.CAE.TableService;
using Galmeria.Studio.Utils;
namespace Galmeria.CAE
{
    public class CaeTableViewService : CwComponent, ITableServiceWizard
    {
        /// <summary>
        /// Список таблиц
        /// </summary>
        [NotCheckedFieldOrPropCwComponent]
        private readonly List<ICaeColumnInfoTable> _tables = new List<ICaeColumnInfoTable>();
        public override int activate()
        {
            // Tables are loaded before the base activation, so their records are in place once
            // activation finishes.
            LoadTables();
            return base.activate();
        }
       
        /// <summary>
        /// Добавление новой таблицы
        /// </summary>
        /// <param name="table"></param>
        public void AddTable(ICaeColumnInfoTable table)
        {
            _tables.Add(table);
        }
        /// <summary>
        /// Мастер
        /// </summary>
        public void ShowWizard()
        {
            using (var frm = new TableEditor(_tables, this))
            {
                frm.ShowDialog();
            }
            // Runs however the modal dialog was closed, so every table, edited or not, is written
            // back to its file.
            Save();
        }

        void ITableServiceWizard.LoadDefaultTable(ICaeColumnInfoTable table)
        {
            throw new NotImplementedException("Not implemented");
        }
        

       
        List<ICaeColumnInfoTable> ITableServiceWizard.TableList => _tables;

        public void LoadTables()
        {
            foreach (var table in _tables)
            {
                table.Load();
            }
        }

        public void Save()
        {
            foreach (var table in _tables)
            {
                table.Save();
            }
        }

    }

    public class CaeColumnInfoTable<T> : ICaeColumnInfoTable
    {
        public CaeColumnInfoTable(string fileName)
        {
            FileName = fileName;
            RecordList = new List<T>();
        }
        /// <summary>
        /// Описание
        /// </summary>
        public string Description { get; set; }
        /// <summary>
        /// Название таблицы
        /// </summary>
        public string TableName { get; set; }

        /// <summary>
        /// Имя файла
        /// </summary>
        public string FileName { get; set; }
        /// <summary>
        /// Yields null if RecordList has been replaced by a list that is not a List&lt;T&gt;.
        /// </summary>
        public List<T> ValuesT => RecordList as List<T>;
        public IList RecordList { get; set; }

        public Type TypeOfRecord => typeof(T);

        public void Load()
        {
            RecordList.Clear();
            // A missing file leaves the table empty rather than failing, because the list was
            // cleared just before.
            if (!File.Exists(FileName))
                return;
            var list = TableFile.Open(typeof(T), FileName);
            foreach (T obj in list)
                RecordList.Add(obj);
        }

        public void Save()
        {
            TableFile.Save(typeof(T), RecordList, FileName);
        }
        /// <summary>
        /// RecordList starts as a List&lt;T&gt;, so adding an object that is not a T through the
        /// IList interface throws ArgumentException.
        /// </summary>
        public void AddNewRecord(object obj)
        {
            RecordList.Add(obj);
        }

        public override string ToString()
        {
            return !string.IsNullOrEmpty(TableName) ? TableName : base.ToString();
        }
    }
}
