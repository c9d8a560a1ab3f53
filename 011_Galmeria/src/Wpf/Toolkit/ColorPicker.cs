// Stands in for the ColorPicker of the Extended WPF Toolkit (WPFToolkit.Extended), which no registry serves.
// Only what the Kit uses: SelectedColor, SelectedColorChanged, IsOpen, DisplayColorAndName.
using System.Linq;
using System.Reflection;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Data;
using System.Windows.Media;

namespace Microsoft.Windows.Controls
{
    /// <summary>
    /// A colour swatch button that drops down a palette of the named colours.
    /// </summary>
    public class ColorPicker : ContentControl
    {
        public static readonly DependencyProperty SelectedColorProperty = DependencyProperty.Register("SelectedColor", typeof(Color), typeof(ColorPicker),
            new FrameworkPropertyMetadata(Colors.Black, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault, OnSelectedColorChanged));

        public static readonly DependencyProperty IsOpenProperty = DependencyProperty.Register("IsOpen", typeof(bool), typeof(ColorPicker), new UIPropertyMetadata(false));

        public static readonly DependencyProperty DisplayColorAndNameProperty = DependencyProperty.Register("DisplayColorAndName", typeof(bool), typeof(ColorPicker),
            new UIPropertyMetadata(false, (d, e) => ((ColorPicker)d).UpdateSwatch()));

        public static readonly RoutedEvent SelectedColorChangedEvent = EventManager.RegisterRoutedEvent("SelectedColorChanged", RoutingStrategy.Bubble,
            typeof(RoutedPropertyChangedEventHandler<Color>), typeof(ColorPicker));

        private readonly Border _swatch = new Border { Width = 20, Margin = new Thickness(2), BorderBrush = Brushes.Gray, BorderThickness = new Thickness(1) };
        private readonly TextBlock _name = new TextBlock { VerticalAlignment = VerticalAlignment.Center };

        public ColorPicker()
        {
            var palette = new WrapPanel { Width = 16 * 12, Background = Brushes.White };
            foreach (var property in typeof(Colors).GetProperties(BindingFlags.Public | BindingFlags.Static))
            {
                var color = (Color)property.GetValue(null, null);
                var button = new Button { Width = 16, Height = 16, Background = new SolidColorBrush(color), ToolTip = property.Name };
                button.Click += (s, e) => { SelectedColor = color; IsOpen = false; };
                palette.Children.Add(button);
            }
            var popup = new Popup { Child = new Border { Child = palette, BorderBrush = Brushes.Gray, BorderThickness = new Thickness(1) }, StaysOpen = false };
            popup.SetBinding(Popup.IsOpenProperty, new Binding("IsOpen") { Source = this, Mode = BindingMode.TwoWay });

            var panel = new DockPanel();
            DockPanel.SetDock(_swatch, Dock.Left);
            panel.Children.Add(_swatch);
            panel.Children.Add(_name);
            var toggle = new ToggleButton { Content = panel, HorizontalContentAlignment = HorizontalAlignment.Left };
            toggle.SetBinding(ToggleButton.IsCheckedProperty, new Binding("IsOpen") { Source = this, Mode = BindingMode.TwoWay });
            popup.PlacementTarget = toggle;

            var root = new Grid();
            root.Children.Add(toggle);
            root.Children.Add(popup);
            Content = root;
            UpdateSwatch();
        }

        public Color SelectedColor
        {
            get { return (Color)GetValue(SelectedColorProperty); }
            set { SetValue(SelectedColorProperty, value); }
        }

        public bool IsOpen
        {
            get { return (bool)GetValue(IsOpenProperty); }
            set { SetValue(IsOpenProperty, value); }
        }

        public bool DisplayColorAndName
        {
            get { return (bool)GetValue(DisplayColorAndNameProperty); }
            set { SetValue(DisplayColorAndNameProperty, value); }
        }

        public event RoutedPropertyChangedEventHandler<Color> SelectedColorChanged
        {
            add { AddHandler(SelectedColorChangedEvent, value); }
            remove { RemoveHandler(SelectedColorChangedEvent, value); }
        }

        /// <summary>The name of a named colour, else its #AARRGGBB text.</summary>
        public static string GetColorName(Color color)
        {
            var named = typeof(Colors).GetProperties(BindingFlags.Public | BindingFlags.Static)
                .FirstOrDefault(p => (Color)p.GetValue(null, null) == color);
            return named != null ? named.Name : color.ToString();
        }

        private static void OnSelectedColorChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            var picker = (ColorPicker)d;
            picker.UpdateSwatch();
            picker.RaiseEvent(new RoutedPropertyChangedEventArgs<Color>((Color)e.OldValue, (Color)e.NewValue, SelectedColorChangedEvent));
        }

        private void UpdateSwatch()
        {
            _swatch.Background = new SolidColorBrush(SelectedColor);
            _name.Text = DisplayColorAndName ? GetColorName(SelectedColor) : null;
            _swatch.HorizontalAlignment = DisplayColorAndName ? HorizontalAlignment.Left : HorizontalAlignment.Stretch;
        }
    }
}
