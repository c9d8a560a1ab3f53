// Stands in for the drop-down part that the Extended WPF Toolkit's ColorPicker and MultiLineTextEditor share
// (see those two files): IsOpen and a toggle button that opens a popup.
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Data;

namespace Microsoft.Windows.Controls
{
    /// <summary>
    /// A toggle button showing one element that drops down another while <see cref="IsOpen" />.
    /// </summary>
    public abstract class DropDownControl : ContentControl
    {
        public static readonly DependencyProperty IsOpenProperty = DependencyProperty.Register("IsOpen", typeof(bool), typeof(DropDownControl), new UIPropertyMetadata(false));

        public bool IsOpen
        {
            get { return (bool)GetValue(IsOpenProperty); }
            set { SetValue(IsOpenProperty, value); }
        }

        protected void SetParts(UIElement shown, UIElement dropDown)
        {
            var toggle = new ToggleButton { Content = shown, HorizontalContentAlignment = HorizontalAlignment.Left };
            toggle.SetBinding(ToggleButton.IsCheckedProperty, new Binding("IsOpen") { Source = this, Mode = BindingMode.TwoWay });
            var popup = new Popup { Child = dropDown, StaysOpen = false, PlacementTarget = toggle };
            popup.SetBinding(Popup.IsOpenProperty, new Binding("IsOpen") { Source = this, Mode = BindingMode.TwoWay });

            var root = new Grid();
            root.Children.Add(toggle);
            root.Children.Add(popup);
            Content = root;
        }
    }
}
