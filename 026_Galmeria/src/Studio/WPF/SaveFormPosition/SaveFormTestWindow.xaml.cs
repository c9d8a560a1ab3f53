/*
 * Test window whose constructor only loads its XAML. Its Initialized and Closing handlers are
 * empty, so it stores and restores nothing and never cancels closing.
 */
using System.ComponentModel;
using System.Windows;
namespace Galmeria.Studio.WPF.SaveFormPosition {
   /// <summary>
   /// Interaction logic for SaveFormTestWindow.xaml
   /// </summary>
   public partial class SaveFormTestWindow  {
      public SaveFormTestWindow() {
         InitializeComponent();
      }

      private void Window_Initialized(object sender, System.EventArgs e) {
      }

      private void Window_Closing(object sender, CancelEventArgs cancelEventArgs)
      {

      }
   }
}
