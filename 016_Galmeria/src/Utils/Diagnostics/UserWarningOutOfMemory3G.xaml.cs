/*
 * Shows an out-of-memory warning window whose hyperlink opens its target through the operating
 * system and whose button closes the window.
 */
using System.Diagnostics;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Navigation;

namespace Galmeria.Utils.Diagnostics
{
	/// <summary>
	/// Interaction logic for UserWarningOutOfMemory3G.xaml
	/// </summary>
	public partial class UserWarningOutOfMemory3G : Window
	{
		public UserWarningOutOfMemory3G()
		{
			InitializeComponent();
		}

		public string Message { get; set; }

		private void Hyperlink_RequestNavigate(object sender, RequestNavigateEventArgs e)
		{
			try
			{
				// The target comes from the named hyperlink's NavigateUri, not from the event
				// args; any launch exception is caught so the window stays open.
				Process.Start(new ProcessStartInfo(_hyperlink.NavigateUri.AbsoluteUri));
			}
			catch
			{ }
		}

		private void Button_Click(object sender, RoutedEventArgs e)
		{
			this.Close();
		}
	}
}
