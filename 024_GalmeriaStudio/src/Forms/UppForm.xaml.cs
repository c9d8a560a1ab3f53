/*
 * A WPF dialog wrapping a property grid, bound to a UppFormModel that is created and set as
 * DataContext before InitializeComponent; OK sets a true dialog result and closes.
 */
using System.Windows;

namespace Galmeria.Studio.Forms
{
	public partial class UppForm
	{
		public UppForm()
		{
			Model = new UppFormModel();
			DataContext = Model;
			InitializeComponent();
		}

		/// <summary>
		/// Text mirrors Title, giving the window a Windows Forms-style caption property.
		/// </summary>
		public string Text
		{
			get { return Title; }
			set { Title = value; }
		}

		public Studio.WPF.PropertyGrid.PropertyGridTabView Upp
		{
			get { return _Upp; }
		}

		public bool ShowCancelButton
		{
			get { return Model.ShowCancelButton; }
			set { Model.ShowCancelButton = value; }
		}

		private void OkButtonClick(object sender, RoutedEventArgs e)
		{
			DialogResult = true;
			Close();
		}

		public void SelectObject(object o)
		{
			_Upp.Select(o);
		}

		public void SelectObjects(object[] o)
		{
			_Upp.SelectObjects(o, null);
		}

		internal UppFormModel Model { get; set; }
	}
}
