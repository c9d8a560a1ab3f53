/*
 * Builds data table rows that each carry a data object made for the table's data type, and numbers
 * those objects in sequence. DataTable calls NewRowFromBuilder whenever it makes a row. The
 * override wraps a new ReflectionDataObject in a DataObject.CustomDataRow and gives it an order
 * number one above the highest number among live rows. Every constructor stores the data type,
 * because row creation reads it.
 */
using System.Runtime.Serialization;
using System.Data;

namespace Galmeria.Data
{
    class CustomDataTable : DataTable
    {
        DataType _dataType;

        public CustomDataTable(DataType dataType)
        {
            _dataType = dataType;
        }

        public CustomDataTable(DataType dataType, string tableName) : base(tableName)
        {
            _dataType = dataType;
        }

        protected CustomDataTable(DataType dataType, SerializationInfo info, StreamingContext context) : base(info, context)
        {
            _dataType = dataType;
        }

        public CustomDataTable(DataType dataType, string tableName, string tableNamespace) : base (tableName, tableNamespace)
        {
            _dataType = dataType;
        }

        /// <summary>
        /// Example: live rows numbered 2, 5 and 3 give the new object 6. Deleted and detached rows
        /// are skipped, so with no live rows the number is 1. The new row is not in Rows yet, so it
        /// never counts itself. Every live row must be a CustomDataRow for the number to be read.
        /// </summary>
        protected override DataRow NewRowFromBuilder(DataRowBuilder builder)
        {
            DataObject dataObject = new ReflectionDataObject(_dataType);
            DataObject.CustomDataRow row = new DataObject.CustomDataRow(dataObject, builder);

            int orderNumber = 0;

            if (this.Rows.Count != 0)
            {
                foreach (DataRow dataRow in this.Rows)
                {
                    if (dataRow.RowState != DataRowState.Deleted && dataRow.RowState != DataRowState.Detached)
                    {
                        if (((dataRow as DataObject.CustomDataRow).DataObject).OrderNumber > orderNumber)
                        {
                            orderNumber = ((dataRow as DataObject.CustomDataRow).DataObject).OrderNumber;
                        }
                    }
                }
            }

            dataObject.OrderNumber = orderNumber + 1;

            return row;
        }

        public DataType DataType
        {
            get { return _dataType; }
        }
    }
}
