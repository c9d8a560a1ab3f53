// Stands in for the ColorPicker of the Extended WPF Toolkit (WPFToolkit.Extended), which no registry serves.
// Only what the Kit uses: SelectedColor, SelectedColorChanged, IsOpen, DisplayColorAndName.
using System.Linq;
using System.Reflection;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;

namespace Microsoft.Windows.Controls
{
    /// <summary>
    /// A colour swatch button that drops down a palette of the named colours.
    /// </summary>
    public class ColorPicker : DropDownControl
    {
        public static readonly DependencyProperty SelectedColorProperty = DependencyProperty.Register("SelectedColor", typeof(Color), typeof(ColorPicker),
            new FrameworkPropertyMetadata(Colors.Black, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault, OnSelectedColorChanged));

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
            var panel = new DockPanel();
            DockPanel.SetDock(_swatch, Dock.Left);
            panel.Children.Add(_swatch);
            panel.Children.Add(_name);
            SetParts(panel, new Border { Child = palette, BorderBrush = Brushes.Gray, BorderThickness = new Thickness(1) });
            UpdateSwatch();
        }

        public Color SelectedColor
        {
            get { return (Color)GetValue(SelectedColorProperty); }
            set { SetValue(SelectedColorProperty, value); }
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
        private static string GetColorName(Color color)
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
        }
    }
}
