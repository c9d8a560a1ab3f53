/*
 * Lets a PropertyGrid edit a string property in a modal multi-line dialog. GetEditStyle reports
 * Modal, so the grid offers a button that opens the editor. EditValue shows the form with the
 * current text and returns the edited text only when the user closes it with OK.
 */
using System;
using System.Windows.Forms;
using System.ComponentModel;
using Galmeria.Studio.Forms;
using System.ComponentModel.Design;
using System.Drawing.Design;

namespace Galmeria.Studio.PropertyGrid
{
    /// <summary>
    /// Редактор для многострочного текста
    /// </summary>
    public class MultiLineStringPropEditor : UITypeEditor
    {
        public override object EditValue(ITypeDescriptorContext context, System.IServiceProvider provider, object value)
        {
            // A null value becomes an empty string so ToString can be called; a cancelled dialog
            // then returns that empty string, not null.
            if (value == null)
                value = "";

            using (MultiLineStringPropEditorForm editor = new MultiLineStringPropEditorForm())
            {
                editor.PropText = value.ToString();

                if (editor.ShowDialog() == DialogResult.OK)
                    return editor.PropText;
            }

            return value;
        }

        public override UITypeEditorEditStyle GetEditStyle(ITypeDescriptorContext context)
        {
            return UITypeEditorEditStyle.Modal;
        }
    }
}
