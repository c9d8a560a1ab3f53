/*
 * Text box editor for the property grid that makes commit and cancel explicit keystrokes on its
 * Text binding.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Input;

using Galmeria.Utils;

namespace Galmeria.Studio.WPF.PropertyGrid
{
    /// <summary>
    /// Interaction logic for TextBoxEditor.xaml
    /// </summary>
    public partial class TextBoxEditor : TextBox
    {
        public TextBoxEditor()
        {
            // Registers this instance with DiagnosticsService, whose per-type reference counts the
            // diagnostics window lists.
            DiagnosticsService.AddRef(this);
            InitializeComponent();
        }

        protected override void OnKeyDown(KeyEventArgs e)
        {
            // Return writes the typed text into the bound source; marking the event handled stops
            // it from routing further.
            if (e.Key == Key.Return)
            {
                BindingExpressionBase exp = BindingOperations.GetBindingExpressionBase(this, TextBox.TextProperty);
                exp.UpdateSource();
                e.Handled = true;
            }
            else if (e.Key == Key.Escape)
            {
                // Escape discards the edit by reloading the text from the bound source value.
                BindingExpression exp = BindingOperations.GetBindingExpression(this, TextBox.TextProperty);
                exp.UpdateTarget();
                e.Handled = true;
            }
        }
    }
}
