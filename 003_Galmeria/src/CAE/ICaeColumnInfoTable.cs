/*
 * Contract for a table of records held in a non-generic IList, with the record Type exposed at run
 * time. It also carries file name, description and table name strings, and Save and Load for
 * persistence.
 */
using System;
using System.Collections.Generic;
using System.Collections;

namespace Galmeria.CAE
{
    public interface ICaeColumnInfoTable
    {
        IList RecordList { get; }
        Type TypeOfRecord { get; }
        /// <summary>
        /// The parameter is Object, so the compiler does not check that the record matches
        /// TypeOfRecord.
        /// </summary>
        void AddNewRecord(Object obj);
        string FileName { get; set; }
        string Description { get; set; }
        string TableName { get; set; }
        void Save();
        void Load();
    }
}
