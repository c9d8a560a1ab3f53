/*
 * Creates the editor control for a property descriptor and caches it per descriptor. Candidates
 * are tried in order: a modal editor supplied by the descriptor, a FrameworkElement editor from
 * the descriptor, a combo box when the converter supports standard values, a color editor for WPF
 * Color or CwColor, and otherwise a text box. Combo box editors, whether cached or new, are
 * refreshed on every call so that they hold and select the view model's current value.
 */
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows;
using Galmeria.Wpf;
using Galmeria.Kit;
using Galmeria.Studio.WPF.ProprtyGridNew.Editors;
using System.Windows.Media;
using GenericColor = Galmeria.Utils.CwColor;

namespace Galmeria.Studio.WPF.PropertyGrid
{
    public class EditorManager
    {
        /// <summary>
        /// Drops all cached editors so the next requests build new ones.
        /// </summary>
        internal void Clean()
        {
            _editors.Clear();
        }

        internal FrameworkElement CreateEditor(PropertyDescriptor property, PropertyViewModel propertyViewModel, bool useCache = true)
        {
            FrameworkElement editor;
            // With useCache false, a new editor is always built and not stored, and any cached
            // editor stays in place.
            if (!_editors.TryGetValue(property, out editor) || !useCache)
            {
                var modalEditor = property.GetEditor(typeof(IModalEditor)) as IModalEditor;
                if (modalEditor != null)
                {
                    editor = new PropertyEditorModal
                    {
                        ModalEditor = modalEditor
                    };
                }

                else
                {
                    var editorFromController = property.GetEditor(typeof(FrameworkElement)) as FrameworkElement;

                    if (editorFromController != null)
                    {
                        editor = editorFromController;
                    }
                    else if (property.Converter != null && property.Converter.GetStandardValuesSupported())
                    {
                        // Free typing is allowed only when the converter says the standard values
                        // are not exclusive.
                        var standardValuesExclusive = property.Converter.GetStandardValuesExclusive(propertyViewModel.GetDescriptorContext());
                        var comboBox = new ComboBoxEditor { Converter = property.Converter, Context = propertyViewModel.GetDescriptorContext(), IsEditable = !standardValuesExclusive };
                        // The list starts with only the current value.
                        comboBox.StandardValues.Add(propertyViewModel.Value);

                        editor = comboBox;
                    }
                    else if (property.PropertyType == typeof(System.Windows.Media.Color))
                    {
                        editor = new Galmeria.Wpf.PropertyGrid.Editors.ColorEditor();
                    }
                    else if (property.PropertyType == typeof(GenericColor))
                    {
                        editor = new Galmeria.Wpf.PropertyGrid.Editors.ColorEditor();
                    }
                    else
                    {
                        editor = new TextBoxEditor();
                    }
                }
                if (useCache)
                {
                    // Add runs only on a cache miss, so it never meets an existing key.
                    _editors.Add(property, editor);
                }
            }
            var combo = editor as ComboBoxEditor;
            if (combo != null)
            {
                // Ensures the current value is present before selecting it, which assumes
                // ItemsSource is an ObservableCollection of object.
                if (!combo.Items.Contains(propertyViewModel.Value))
                {
                    (combo.ItemsSource as System.Collections.ObjectModel.ObservableCollection<object>).Add(propertyViewModel.Value);
                }
                combo.SelectedItem = propertyViewModel.Value;
                combo.Converter = property.Converter;
                combo.Context = propertyViewModel.GetDescriptorContext();
            }

            return editor;
        }

        private readonly Dictionary<PropertyDescriptor, FrameworkElement> _editors = new Dictionary<PropertyDescriptor, FrameworkElement>();
    }
}
