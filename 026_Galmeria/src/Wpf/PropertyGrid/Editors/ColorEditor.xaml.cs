/*
 * Color editor that pushes the value of a binding on SelectedColorProperty back to its source when
 * its popup closes. The static constructor attaches that callback to IsOpenProperty metadata for
 * this type.
 */
using System.Windows;
using System.Windows.Data;
using Galmeria.Utils;
using Microsoft.Windows.Controls;

namespace Galmeria.Wpf.PropertyGrid.Editors
{
    /// <summary>
    ///   Логика взаимодействия для  ColorEditor.xaml
    /// </summary>
    public partial class ColorEditor{
        static ColorEditor(){
            IsOpenProperty.OverrideMetadata(typeof(ColorEditor), new UIPropertyMetadata(IsOpenPropertyChanged));
		}

		public ColorEditor()
		{
            DiagnosticsService.AddRef(this);
			InitializeComponent();
		}


		private static void IsOpenPropertyChanged(DependencyObject dependencyObject, DependencyPropertyChangedEventArgs dependencyPropertyChangedEventArgs)
		{
			// Only a change to IsOpen false triggers the update; opening does nothing, and if
			// there is no binding, nothing happens.
			if (dependencyObject is ColorEditor && !((ColorEditor) dependencyObject).IsOpen)
			{
				BindingExpression bindingExpression = ((ColorEditor) dependencyObject).GetBindingExpression(ColorPicker.SelectedColorProperty);
				if (bindingExpression != null) bindingExpression.UpdateSource();
			}
		}
	}
}
