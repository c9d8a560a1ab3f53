// Studio SDK: the list of add-ins (studio-addins.xml), read by the plug-in system.
using System.Data;

namespace Galmeria.Studio.Core
{
    /// <summary>
    /// Typed DataSet of studio-addins.xml: &lt;AddinDataset&gt;&lt;AddIn&gt;&lt;Path&gt;...&lt;/Path&gt;&lt;/AddIn&gt;...&lt;/AddinDataset&gt;.
    /// </summary>
    public class AddinDataset : DataSet
    {
        /// <summary>
        /// The DataSet name matches the root element of studio-addins.xml. Because the one table is
        /// registered here, ReadXml maps each AddIn element to a row of it.
        /// </summary>
        public AddinDataset()
        {
            DataSetName = "AddinDataset";
            AddIn = new AddInDataTable();
            Tables.Add(AddIn);
        }

        public AddInDataTable AddIn { get; private set; }

        public class AddInDataTable : DataTable
        {
            public AddInDataTable()
                : base("AddIn")
            {
                Columns.Add("Path", typeof(string));
            }

            /// <summary>
            /// With NewRowFromBuilder, this makes new rows and rows loaded from XML AddInRow
            /// instances, so callers can cast them and read Path typed.
            /// </summary>
            protected override System.Type GetRowType()
            {
                return typeof(AddInRow);
            }

            protected override DataRow NewRowFromBuilder(DataRowBuilder builder)
            {
                return new AddInRow(builder);
            }
        }

        public class AddInRow : DataRow
        {
            internal AddInRow(DataRowBuilder builder)
                : base(builder)
            {
            }

            public string Path
            {
                // The cast throws InvalidCastException when the column holds DBNull, as it does
                // for an AddIn element without a Path.
                get { return (string)this["Path"]; }
                set { this["Path"] = value; }
            }
        }
    }
}
