/*
 * Property-grid editor that opens CaeStampInfoEditorForm to edit a mask string for a stamp. Both
 * EditValue overloads pass the edited object's runtime type and the current value as text to the
 * form. They return the form's Mask when the user confirms, or the old value otherwise.
 */
using System;
using System.Collections.Generic;
using Galmeria.Kit;
using Galmeria.CAE.MarkService;
using System.Windows.Forms.Design;
using System.ComponentModel;
using Galmeria.Reflection;
using System.Windows.Forms;
using System.Drawing.Design;

namespace Galmeria.CAE.StampInfo
{
    public class CaeNumberEditor : UITypeEditor, IModalEditor
    {
        /// <summary>
        /// Works on the objects behind the grid selection; with none, or with objects of different
        /// types, the value is returned unchanged without showing the form.
        /// </summary>
        public override object EditValue(System.ComponentModel.ITypeDescriptorContext context, IServiceProvider provider, object value)
        {
            ICustomTypeDescriptor original = context.Instance as ICustomTypeDescriptor;
            List<object> targets = ObjectTypeDescriptor.GetEditedObjects(original);
            if (targets.Count == 0)
                return value;

            using (CaeStampInfoEditorForm dialog = new CaeStampInfoEditorForm())
            {
                string str = "";
                if (value != null)
                    str = value.ToString();

                // t stays set only if every target has the same runtime type; a mismatch resets it
                // to null and ends the loop.
                Type t = null;
                foreach (object o in targets)
                {
                    if (t == null){
                        t = o.GetType();
                    }else if (t != o.GetType()){
                        t = null;
                        break;
                    }
                }

                if (t == null)
                    return value;

                dialog.SetData(t, str);

                if (dialog.ShowDialog() != DialogResult.OK)
                    return value;

                str = dialog.Mask;
                return str;
            }
        }

        /// <summary>
        /// Modal makes the property grid show a button that opens this dialog.
        /// </summary>
        public override UITypeEditorEditStyle GetEditStyle(System.ComponentModel.ITypeDescriptorContext context)
        {
            return UITypeEditorEditStyle.Modal;
        }

        /// <summary>
        /// Used through IModalEditor; unlike the other overload it returns null, not the old value,
        /// when the property owner is not an IItemObject, and it takes the type of the wrapped
        /// Object.
        /// </summary>
        public object EditValue(ICustomTypeDescriptor customTypeDescriptor, PropertyDescriptor propertyDescriptor, object value)
        {
            IItemObject customType = customTypeDescriptor.GetPropertyOwner(propertyDescriptor) as IItemObject;
            if (customType == null)
                return null;

            object itemObject = customType.Object;
            var mi = new MarkableInfo();

            using (CaeStampInfoEditorForm dialog = new CaeStampInfoEditorForm())
            {
                string str = "";
                if (value != null)
                    str = value.ToString();

                dialog.SetData(itemObject.GetType(), str);

                if (dialog.ShowDialog() != DialogResult.OK)
                    return value;

                return dialog.Mask;
            }
        }
    }
}
