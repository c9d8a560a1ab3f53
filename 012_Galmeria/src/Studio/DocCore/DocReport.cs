/*
 * Represents a filled document: a DocPattern child that defines the columns, plus a data child
 * that stores records in serialized form. Records live in memory as DocRecords. SaveDocument
 * copies them into the data child before writing, and LoadDocument rebuilds them from it after
 * reading. GetRows flattens the records into rows holding only the visible columns.
 */
using System.Collections.Generic;
using Galmeria.Studio.Reflection;
using Galmeria.Studio.Tree;

namespace Galmeria.Studio.DocCore
{
    [ItemSerializable()]
    public class DocReport : ItemComposite
    {
        /// <summary>
        /// Working copy of the records; the tree only sees it when SaveFieldsItems runs.
        /// </summary>
        private List<DocRecord> _docRecords = new List<DocRecord>();

        public DocReport()
        {
            Text = "Документ";
        }

        public DocReport(DocPattern pattern)
            : this()
        {
            Children.Add(pattern);
        }
        public DocPattern Pattern { get { return  GetChild<DocPattern>(); } }

        /// <summary>
        /// Created and added on first read, so reading it can change Children.
        /// </summary>
        public DocReportDataItem Data 
        {
            get
            {
                DocReportDataItem data = GetChild<DocReportDataItem>();
                if (data == null)
                {
                    data = new DocReportDataItem();
                    Children.Add(data);
                }
                return data;
            }
        }

        public List<DocRecord> DocRecords 
        {
            get
            {
                return _docRecords;
            }
            set
            {
                _docRecords = value;
            }
        }

        void SaveFieldsItems()
        {
            DocReportDataItem data = Data;
            // Cleared first, so records removed from DocRecords also disappear from the saved
            // data.
            data.Children.Clear();
            foreach (DocRecord record in DocRecords)
            {
                data.Children.Add(record.GetItem());
            }
        }

        void LoadFieldsItems()
        {
            DocRecords = new List<DocRecord>();
            foreach (DocRecordItem recordItem in Data.Children)
            {
                // Each record is shaped by the pattern's document; saved fields whose ColumnName
                // no longer matches a field are skipped.
                DocRecord record = new DocRecord(Pattern.Document);

                foreach (DocRecordFieldItem fieldItem in recordItem.Children)
                {
                    DocRecordField field = record[fieldItem.ColumnName];
                    if (field != null)
                    {
                        field.StringValue = fieldItem.Value;
                    }
                }
                DocRecords.Add(record);
            }
        }

        public void SaveDocument(string docFileName)
        {
            // Must run before serialization so the file holds the current DocRecords rather than
            // the last synced copy.
            SaveFieldsItems();
            ItemSerializer.Serializer.Save(docFileName, this);
        }

        public static DocReport LoadDocument(string docFileName)
        {
            DocReport report = ItemSerializer.Serializer.Load(docFileName) as DocReport;
            if (report == null)
            {
                return null;
            }
            report.LoadFieldsItems();
            return report;
        }

        /// <summary>
        /// Row width is the number of visible columns, and cells are filled by column index, which
        /// assumes record.Fields follows the same order as the document's columns. With columns A
        /// visible, B hidden and C visible, each row gets two cells, taken from fields 0 and 2.
        /// </summary>
        public List<Galmeria.Utils.Row> GetRows()
        {
            List<Galmeria.Utils.Row> result = new List<Galmeria.Utils.Row>();
            
            IList<PatternDocumentColumnItem> columns = Pattern.Document.GetChildren<PatternDocumentColumnItem>();

            int visibleColumns = 0;
            foreach (PatternDocumentColumnItem column in columns)
            {
                if (column.Visible)
                {
                    visibleColumns++;
                }
            }

            foreach (DocRecord record in DocRecords)
            {
                Galmeria.Utils.Row row = new Galmeria.Utils.Row(visibleColumns);

                int currentRowIndex = 0; 
                for (int i = 0; i < columns.Count; i++)
                {
                    if (columns[i].Visible)
                    {
                        row.Cells[currentRowIndex].Value = record.Fields[i].StringValue;

                        currentRowIndex++;
                    }
                }

                result.Add(row);
            }

            return result;
        }
    }
}
