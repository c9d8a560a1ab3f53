using System;
using System.Windows;
using System.Windows.Controls;
using Galmeria.Studio.WPF.PropertyGrid;

namespace Galmeria.Data.UI
{
    /// <summary>
    /// The property-grid editor of a database id: its button lets the user pick the row of the
    /// property's table, whose id the property then takes.
    /// </summary>
    public class DbIdEditor : Button
    {
        public DbIdEditor()
        {
            Content = "...";
            HorizontalAlignment = HorizontalAlignment.Right;
            Click += (sender, e) => SelectObject();
        }

        protected virtual void SelectObject()
        {
            var model = DataContext as PropertyViewModel;
            if (model == null)
                return;

            var value = new DbIdEditorModal().EditValue(model.CustomTypeDescriptor, model.Property, model.Value);
            if (value != null)
                model.Value = value;
            model.InvokeInstanceValueChanged(EventArgs.Empty);
        }
    }
}
