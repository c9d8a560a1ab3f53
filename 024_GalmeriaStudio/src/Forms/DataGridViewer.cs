using System.Windows.Forms;

namespace Galmeria.Studio.Forms
{
	public class DataGridViewer : DataGridView
	{
		public DataGridViewer()
		{
			// Columns must be added explicitly; binding a DataSource will not create any on its
			// own.
			AutoGenerateColumns = false;
		}

	}
}
