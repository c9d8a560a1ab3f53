using System;
using System.ComponentModel;
using System.Drawing.Design;
using System.Globalization;
using System.Linq;
using System.Windows.Forms;
using System.Windows.Forms.Design;

namespace Galmeria.Acad
{
    /// <summary>
    /// Shows a database id; a negative id (no record bound, as DbIdEditorModal reads it) shows
    /// empty.
    /// </summary>
    public class DbIdConverter : Int32Converter
    {
        public override object ConvertTo(ITypeDescriptorContext context, CultureInfo culture, object value, Type destinationType)
        {
            if (destinationType == typeof(string) && value is int && (int)value < 0)
                return string.Empty;
            return base.ConvertTo(context, culture, value, destinationType);
        }
    }

    /// <summary>
    /// Shows a double rounded to two decimals.
    /// </summary>
    public class DoubleRoundConverter : DoubleConverter
    {
        public override object ConvertTo(ITypeDescriptorContext context, CultureInfo culture, object value, Type destinationType)
        {
            if (destinationType == typeof(string) && value is double)
                value = Math.Round((double)value, 2);
            return base.ConvertTo(context, culture, value, destinationType);
        }
    }

    /// <summary>
    /// Offers the layers of the current drawing; another name may be typed in.
    /// </summary>
    public class LayersConverter : StringConverter
    {
        public override bool GetStandardValuesSupported(ITypeDescriptorContext context)
        {
            return true;
        }

        public override bool GetStandardValuesExclusive(ITypeDescriptorContext context)
        {
            return false;
        }

        public override StandardValuesCollection GetStandardValues(ITypeDescriptorContext context)
        {
            return new StandardValuesCollection(ToolwareModule.AcadServices.DrawService.LayerDwgList);
        }
    }

    /// <summary>
    /// Edits a name in a small dialog and drops the characters a CAD layer name cannot hold.
    /// </summary>
    public class CorrectNamesEditor : UITypeEditor
    {
        private static readonly char[] InvalidChars = { '<', '>', '/', '\\', '"', ':', ';', '?', '*', '|', ',', '=', '`' };

        public static string Correct(string name)
        {
            return name == null ? null : new string(name.Where(c => Array.IndexOf(InvalidChars, c) < 0).ToArray()).Trim();
        }

        public override UITypeEditorEditStyle GetEditStyle(ITypeDescriptorContext context)
        {
            return UITypeEditorEditStyle.Modal;
        }

        public override object EditValue(ITypeDescriptorContext context, IServiceProvider provider, object value)
        {
            using (var form = new Form { Text = "Имя", FormBorderStyle = FormBorderStyle.FixedDialog, ClientSize = new System.Drawing.Size(300, 60), StartPosition = FormStartPosition.CenterParent })
            using (var box = new TextBox { Text = value as string, Dock = DockStyle.Top })
            using (var ok = new Button { Text = "OK", DialogResult = DialogResult.OK, Dock = DockStyle.Bottom })
            {
                form.Controls.Add(box);
                form.Controls.Add(ok);
                form.AcceptButton = ok;
                var service = provider == null ? null : provider.GetService(typeof(IWindowsFormsEditorService)) as IWindowsFormsEditorService;
                DialogResult result = service != null ? service.ShowDialog(form) : form.ShowDialog();
                return result == DialogResult.OK ? Correct(box.Text) : value;
            }
        }
    }
}
