/*
 * Makes each cell of a data grid column host a property editor for its row item. For each cell,
 * GenerateElement wraps the row item in CustomTypeDesc, which reports that item as the owner of
 * any property. It also wraps the column's PropertyDescriptor in CastomPropertyDescriptor, which
 * forwards value access and picks the editor from the attributes. Both go into a new
 * PropertyViewModel whose Editor becomes the cell element, bound to that view model.
 */
using System;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using Galmeria.Reflection;
using Galmeria.Studio.WPF.PropertyGrid;
namespace Galmeria.Studio.WPF.DataGridObjects
{
    class CustomDataGridColumn : DataGridTextColumn
    {
        public CustomDataGridColumn(EditorManager editorManager){
            EditorManager = editorManager;
        }

        public EditorManager EditorManager { get; private set; }

        private PropertyDescriptor PropDesc { get; set; }

        public CustomDataGridColumn(PropertyDescriptor proprDesc, EditorManager editorManager):this(editorManager)
        {
            PropDesc = proprDesc;
        }

        /// <summary>
        /// PropertyViewModel.Instance asks the loaded descriptor for the property owner, so
        /// CustomTypeDesc makes reads and writes of the column's property act on dataItem; cell is
        /// unused.
        /// </summary>
        protected override FrameworkElement GenerateElement(DataGridCell cell, object dataItem)
        {
            var ctd = new CustomTypeDesc(dataItem);
            var propVM = new PropertyViewModel(EditorManager);
            // Load passes useCacheEditor false on to EditorManager.CreateEditor, then raises the
            // view model's change notifications and rebuilds its children.
            propVM.Load(ctd, new CastomPropertyDescriptor(PropDesc), false);
            var frElem = propVM.Editor;
            frElem.DataContext = propVM;
            return frElem;
        }

        protected override FrameworkElement GenerateEditingElement(DataGridCell cell, object dataItem)
        {
            // Edit mode reuses the display path, so entering it builds a second, independent view
            // model and editor for the same row item.
            return GenerateElement(cell, dataItem);
        }

        private class CustomTypeDesc : CustomTypeDescriptor
        {
            private object Obj{ get; set; }
            public CustomTypeDesc(object obj)
            {
                Obj = obj;
            }

            /// <summary>
            /// Returns the wrapped row item for every descriptor asked about.
            /// </summary>
            public override object GetPropertyOwner(PropertyDescriptor pd)
            {
                return Obj;
            }
        }

        private class CastomPropertyDescriptor: PropertyDescriptor
        {
            private PropertyDescriptor Pd { get; set; }

            public CastomPropertyDescriptor(PropertyDescriptor pd):base(pd)
            {
                Pd = pd;
            }
            public override bool CanResetValue(object component)
            {
                return Pd.CanResetValue(component);
            }

            public override object GetValue(object component)
            {
                return Pd.GetValue(component);
            }

            public override void ResetValue(object component)
            {
                Pd.ResetValue(component);
            }

            public override void SetValue(object component, object value)
            {
                Pd.SetValue(component, value);
            }

            public override bool ShouldSerializeValue(object component)
            {
                return Pd.ShouldSerializeValue(component);
            }

            public override Type ComponentType
            {
                get { return Pd.ComponentType; }
            }

            public override bool IsReadOnly
            {
                get { return Pd.IsReadOnly; }
            }

            public override Type PropertyType
            {
                get { return Pd.PropertyType; }
            }

            public override object GetEditor(Type editorBaseType)
            {
                // Read-only properties get no editor, whatever their attributes.
                if (IsReadOnly) return null;
                object res = null;
                var attr = Attributes;
                for (int i = 0; i < attr.Count; i++)
                {
                    var editorsAttribute = attr[i] as EditorAttribute;
                    if (editorsAttribute != null)
                    {
                        // GetTypeFromName returns null for a name that does not resolve, and that
                        // null never matches a non-null editorBaseType.
                        Type attributeBaseType = GetTypeFromName(editorsAttribute.EditorBaseTypeName);
                        if (editorBaseType == attributeBaseType)
                        {
                            Type editorType = GetTypeFromName(editorsAttribute.EditorTypeName);
                            if (editorType != null){
                                res = CreateInstance(editorType);
                                break;
                            }
                        }
                    }
                    // A ColumnInfo sets the result without ending the loop, so a later ColumnInfo
                    // or matching EditorAttribute replaces it. With [ColumnInfo, matching Editor],
                    // the Editor type is created. With [matching Editor, ColumnInfo], the loop
                    // stops before the ColumnInfo.
                    var columnInfo = attr[i] as ColumnInfo;
                    if (columnInfo != null)
                         res = CreateInstance(columnInfo.Editor);
                }
                if (res != null)
                    return res;
                return null;
            }

        }
    }
}
