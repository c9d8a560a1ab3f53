/*
 * Code-behind for a color editor control. All channel state lives in the XAML brush colorBrush.
 * The named-color list, the standard and popular color buttons, and the R, G, B and A properties
 * all write its Color. The byte properties read and write single channels of that brush.
 * colorBrush_Changed re-raises all four, so a color picked in any way reaches bindings to the
 * channels. ColorViewModel holds one color, and a name when one is known, for the lists.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Windows;
using System.Windows.Controls.Primitives;
using System.Windows.Media;
using System.ComponentModel;
using System.Windows.Controls;
using System.Reflection;
using Color = System.Windows.Media.Color;

namespace Galmeria.Wpf.PropertyGrid.Editors
{
    public partial class ColorControl : INotifyPropertyChanged
    {
        private ObservableCollection<ColorViewModel> popularColorList;
        public ColorControl()
        {
            InitializeComponent();
            // Each list gets its own GetColors enumerable, and every enumeration runs the
            // reflection again.
            colorChoose.ItemsSource = GetColors();
            standardColors.ItemsSource = GetColors();
            // The popular colors are a fixed set of thirteen entries built with the Color-only
            // constructor, so their Name stays null.
            popularColorList = new ObservableCollection<ColorViewModel>
                                   {
                                       new ColorViewModel(Colors.White),
                                       new ColorViewModel(Colors.Black),
                                       new ColorViewModel(Colors.Red),
                                       new ColorViewModel(Colors.Orange),
                                       new ColorViewModel(Colors.Yellow),
                                       new ColorViewModel(Colors.LightGreen),
                                       new ColorViewModel(Colors.Green),
                                       new ColorViewModel(Colors.DarkGreen),
                                       new ColorViewModel(Colors.Blue),
                                       new ColorViewModel(Colors.DarkBlue),
                                       new ColorViewModel(Colors.LightBlue),
                                       new ColorViewModel(Colors.Violet),
                                       new ColorViewModel(Colors.Magenta),
                                   };
            popularColors.ItemsSource = popularColorList;
        }

        private IEnumerable<ColorViewModel> GetColors()
        {
            var list = typeof(Colors).GetProperties(BindingFlags.Static | BindingFlags.Public);
            foreach (var prop in list)
            {
                // Only public static properties of type Color on Colors are taken. Each gives a
                // view model holding both the value and the property name.
                if (prop.PropertyType != typeof(Color)) continue;
                yield return new ColorViewModel
                                 {
                                     Color = (Color)prop.GetValue(null, null),
                                     Name = prop.Name,
                                 };

            }
        }

        private void colorBrush_Changed(object sender, EventArgs e)
        {
            // Any change to the brush invalidates all four channels, because a color picked from
            // the list or a button can change every one of them.
            NotifyPropertyChanged("RValue");
            NotifyPropertyChanged("GValue");
            NotifyPropertyChanged("BValue");
            NotifyPropertyChanged("AValue");
        }

        public byte RValue
        {
            get
            {
                return colorBrush.Color.R;
            }
            set
            {
                // Each setter rebuilds the color and keeps the other three channels. For example,
                // from A=255, R=10, G=20, B=30, setting GValue to 200 gives FromArgb(255, 10, 200,
                // 30).
                colorBrush.Color = Color.FromArgb(colorBrush.Color.A, value, colorBrush.Color.G, colorBrush.Color.B);
                NotifyPropertyChanged("RValue");
            }
        }

        public byte GValue
        {
            get
            {
                return colorBrush.Color.G;
            }
            set
            {
                colorBrush.Color = Color.FromArgb(colorBrush.Color.A, colorBrush.Color.R, value, colorBrush.Color.B);
                NotifyPropertyChanged("GValue");
            }
        }
        public byte BValue
        {
            get
            {
                return colorBrush.Color.B;
            }
            set
            {
                colorBrush.Color = Color.FromArgb(colorBrush.Color.A, colorBrush.Color.R, colorBrush.Color.G, value);
                NotifyPropertyChanged("BValue");
            }
        }
        public byte AValue
        {
            get
            {
                return colorBrush.Color.A;
            }
            set
            {
                colorBrush.Color = Color.FromArgb(value, colorBrush.Color.R, colorBrush.Color.G, colorBrush.Color.B);
                NotifyPropertyChanged("AValue");
            }
        }
        #region INotifyPropertyChanged Members

        public event PropertyChangedEventHandler PropertyChanged;

        #endregion

        private void NotifyPropertyChanged(String name)
        {
            if (this.PropertyChanged != null)
                PropertyChanged(this, new PropertyChangedEventArgs(name));
        }

        private void colorChoose_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // SelectedItem becomes null when the selection is cleared, and that case leaves the
            // color alone.
            if (colorChoose.SelectedItem == null)
                return;
            colorBrush.Color = ((ColorViewModel) colorChoose.SelectedItem).Color;
        }

        public void FocusFirst()
        {
            sliderR.Focus();
        }

        private void ShowStandardColors(object sender, RoutedEventArgs e)
        {
            standardColorsPanel.IsOpen = true;
        }

        private void SetStandardColor(object sender, RoutedEventArgs e)
        {
            SetColor(sender);
        }

        private void SetPopularColor(object sender, RoutedEventArgs e)
        {
            SetColor(sender);
        }

        private void SetColor(object sender)
        {
            // The sender must be a Button whose template contains a SolidColorBrush named bgBrush.
            // The button's displayed color is copied into colorBrush.
            var btn = (Button) sender;
            var brush = (SolidColorBrush)btn.Template.FindName("bgBrush", btn);
            colorBrush.Color = brush.Color;
        }
    }

    public class ColorViewModel
    {
        public ColorViewModel()
        {
        }

        public ColorViewModel(Color color)
        {
            Color = color;
        }

        public Color Color { get; set; }

        public string Name { get; set; }

        public override string ToString()
        {
            // Color.ToString gives the #AARRGGBB form, so pure red shows as #FFFF0000.
            return Color.ToString();
        }
    }
}
