/*
 * A property grid editor that opens a button handler of type T for the current property and object
 * descriptor, then raises a value change on the view model.
 */
using System;
using System.Windows;
using Galmeria.Reflection;
using Galmeria.Studio.WPF.PropertyGrid;

namespace Galmeria.Data.UI
{
    public class DbIdEditor<T>:DbIdEditor where T:PropPageButtonHandler,new()
    {
        protected override void SelectObject()
        {
            var model = DataContext as PropertyViewModel;
            // If the DataContext is not a PropertyViewModel, no dialog is shown.
            if (model == null)
            {
                return;
            }

            var dialog = new T
                             {
                                 PropDesc = model.Property,
                                 ObjDesc = model.CustomTypeDescriptor
                             };
            dialog.Do();
            model.InvokeInstanceValueChanged(EventArgs.Empty);
        }
    }
}
