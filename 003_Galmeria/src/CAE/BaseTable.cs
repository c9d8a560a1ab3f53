/*
 * Abstract table of records of type Rec, kept in a list and stored in the file named by FileName
 * through the Open and Save methods inherited from TableFile. Load empties the list, stops if the
 * file is absent, and otherwise passes each opened object through AddNewRecord, which keeps only
 * Rec instances. Save writes the current list back to the same file. Subclasses supply Args and
 * Values, and ToString returns TableName.
 */
#region Using Directives

using System;
using System.Collections.Generic;
using System.IO;
using Galmeria.CAE.Report.UgoList;

#endregion Using Directives

namespace Galmeria.CAE
{
    /// <summary>
    /// Таблица соответствия аргумент - значение
    /// </summary>
    /// <typeparam name="A">тип данных аргумента</typeparam>
    /// <typeparam name="V">тип данных значения</typeparam>
    /// <typeparam name="Rec">тип записи (соответствие аргумент-значение) данной таблицы</typeparam>
    public abstract class BaseTable<A, V, Rec> : Galmeria.Studio.Utils.TableFile, ICaeColumnInfoTable
        where Rec : BaseRecord
    {
        #region Fields

        string _fileName;
        string _description;
        string _tableName;
        /// <summary>
        /// The record type is handed to both Open and Save, so reading and writing agree on what a
        /// record is.
        /// </summary>
        private Type _typeOfRecord = typeof(Rec);
        List<Rec> _recordList = new List<Rec>();

        #endregion

        #region Methods

        public abstract List<A> Args { get; }

        public abstract List<V> Values { get; }

        public override string ToString()
        {
            return TableName;
        }

        #endregion

        #region Properties

        public string FileName
        {
            get { return _fileName; }
            set { _fileName = value; }
        }

        [Galmeria.Reflection.ColumnInfo(Text = "Описание таблицы", ColumnNumber = 2, Width = 3)]
        public string Description
        {
            get { return _description; }
            set { _description = value; }
        }

        [Galmeria.Reflection.ColumnInfo(Text = "Имя таблицы", ColumnNumber = 1, Width = 1)]
        public string TableName
        {
            get { return _tableName; }
            set { _tableName = value; }
        }
        /// <summary>
        /// список записей (соответствия) данной таблицы
        /// </summary>
        public List<Rec> RecordList
        {
            // The live list is returned, so additions or removals made by callers are what the
            // next Save writes.
            get { return _recordList; }
        }

        public void AddNewRecord(Object obj)
        {
            // Objects of any other type, and null (for which "is" yields false), are dropped
            // without an error.
            if (obj is Rec)
            {
                _recordList.Add(obj as Rec);
            }
        }

        public Type TypeOfRecord
        {
            get { return _typeOfRecord; }
        }

        /// <summary>
        /// Reads the records of the table's file (FileName); a missing file leaves the table empty.
        /// </summary>
        public void Load()
        {
            // Clearing comes before the existence check, so a missing file leaves the table empty
            // rather than keeping the previous records.
            _recordList.Clear();
            if (!File.Exists(FileName))
                return;
            foreach (var record in Open(_typeOfRecord, FileName))
                AddNewRecord(record);
        }

        public void Save()
        {
            Save(_typeOfRecord, _recordList, FileName);
        }

        #region ICaeColumnInfoTable Members

        /// <summary>
        /// Gives the same list object as RecordList, so edits made through the untyped interface
        /// view are shared with the typed one.
        /// </summary>
        System.Collections.IList ICaeColumnInfoTable.RecordList
        {
            get { return _recordList; }
        }

        #endregion

        #endregion
    }
}
