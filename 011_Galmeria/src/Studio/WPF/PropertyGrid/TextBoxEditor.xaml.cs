/*
 * Text box editor for the property grid. It commits its Text binding to the source on Return,
 * restores the source value on Escape, and selects all text on a third consecutive click.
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
    public partial class TextBoxEditor
    {
        public TextBoxEditor()
        {
            DiagnosticsService.AddRef(this);
            InitializeComponent();
        }

        protected override void OnKeyDown(KeyEventArgs e)
        {
            if (e.Key == Key.Return)
            {
                // Pushes the typed text to the bound source on demand. Marking the key handled
                // keeps Return from reaching parent elements.
                BindingOperations.GetBindingExpressionBase(this, TextProperty).UpdateSource();
                e.Handled = true;
            }
            else if (e.Key == Key.Escape)
            {
                // Reloads the value from the source over any unsaved edit.
                BindingOperations.GetBindingExpression(this, TextProperty).UpdateTarget();
                e.Handled = true;
            }
        }

        protected override void OnPreviewMouseDown(MouseButtonEventArgs e)
        {
            // ClickCount counts rapid successive clicks, so 3 means a triple click.
            if (e.ClickCount == 3)
            {
                SelectAll();
            }
        }
    }
}
