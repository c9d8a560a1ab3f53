/*
 * Turns record lists or prepared rows into a filled document and picks the back end from the
 * static Mode. MS_WORD is filled in-process through MSWordReportGenerator, and OO_WRITER hands the
 * rows to OoBridge for an external helper process. A Report first flattens record lists into one
 * string per column for each record, and those strings are wrapped as Row objects. Every overload
 * ends in one of the two row-based Write methods.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using Galmeria.Reflection;
using Galmeria.Studio.DocCore;
using static Galmeria.Studio.Forms.DataGridObjects;
using Galmeria.Studio.Utils;
using Galmeria.ModuleBase;
using static GalvaRio.Utils;
using Galmeria.Utils;
using System.IO;

namespace Galmeria.DocumentReport
{
    public class CaeDocumentGenerator : CwComponent, IDocumentGenerator
    {
        /// <summary>
        /// Static, so setting it affects every generator in the process. A value other than MS_WORD
        /// or OO_WRITER makes the Write methods produce nothing.
        /// </summary>
        public static DocumentMode Mode
        {
            get { return _mode; }
            set { _mode = value; }
        }
        public bool UseCustomTemplate { get; set; }

        public void Write(Type rowType, IList recordList, string templatePath)
        {
            List<Row> rows = GetRows(rowType, recordList);
            Write(rows, templatePath);
        }

        public void Write(Type rowType, IList recordList, String templatePath, ICustomFieldValuesSource source)
        {
            List<Row> rows = GetRows(rowType, recordList);
            Write(rows, templatePath, source);
        }

        /// <summary>
        /// Unlike the overload that takes a custom field source, this one does not check that the
        /// template file exists before dispatching.
        /// </summary>
        public void Write(IList<Row> rows, String templatePath)
        {
            if (Mode == DocumentMode.MS_WORD)
            {
                MSWordReportGenerator report = new MSWordReportGenerator();
                report.Write(rows, templatePath);
            }
            else if (Mode == DocumentMode.OO_WRITER)
            {
                OoBridge.ToOoWriter(templatePath, rows, null);
            }
        }

        public void Write(IList<Row> rows, String templatePath, ICustomFieldValuesSource source)
        {
            // A missing template is reported to the user and stops here, before any back end is
            // started.
            if (!File.Exists(templatePath))
            {
                GalvaRio.Utils.MessageBox.Show("Не найден файл шаблона " + templatePath, "Ошибка", 
                    BvMessageBoxButton.OK, BvMessageBoxImage.Error);
                return;
            }

            if (Mode == DocumentMode.MS_WORD)
            {
                MSWordReportGenerator report = new MSWordReportGenerator();
                report.Write(rows, templatePath, source);
            }
            else if (Mode == DocumentMode.OO_WRITER)
            {
                OoBridge.ToOoWriter(templatePath, rows, source);
            }
        }

        public void Write(DocReport docReport, string templatePath, ICustomFieldValuesSource source)
        {
            Write(docReport.GetRows(), templatePath, source);
        }

        /// <summary>
        /// Report.Initialize reads the columns of rowType. GetObjectData then yields one string per
        /// column for each record in DataList, and each string array becomes one Row.
        /// </summary>
        private List<Row> GetRows(Type rowType, IList recordList)
        {
            Report report = new Report();
            report.Initialize(rowType, recordList);
            List<ColumnInfo> colls = report.ColumnInfoList;
            List<Row> rows = new List<Row>(colls.Count);
            foreach (object rec in report.DataList)
            {
                rows.Add(CreateRow(report.GetObjectData(rec)));
            }
            return rows;
        }

        private Row CreateRow(string[] p)
        {
            // Relies on Row(p.Length) supplying at least p.Length cells, since every index from 0
            // to p.Length - 1 is written.
            Row row = new Row(p.Length);
            for (int i = 0; i < p.Length; i++)
            {
                row.Cells[i].Value = p[i];
            }
            return row;
        }

        private static DocumentMode _mode;
    }
}
