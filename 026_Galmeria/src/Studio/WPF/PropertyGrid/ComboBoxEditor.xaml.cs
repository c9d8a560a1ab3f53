/*
 * A WPF combo-box editor for a property grid that fills its drop-down with a TypeConverter's
 * standard values, turned into strings, and sends the chosen text back through the binding on its
 * Text property. UpdateSource builds the list lazily on focus, on drop-down opening or on
 * double-click, and rebuilds it only after a change of Converter resets IsUpdated. Closing the
 * drop-down, pressing Enter and double-clicking commit the text to the source, while Escape
 * reloads the text from the source.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Threading;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Input;
using Galmeria.Studio.Forms;
using Galmeria.Utils;

namespace Galmeria.Studio.WPF.PropertyGrid
{
    public partial class ComboBoxEditor
    {
        /// <summary>
        /// Supplies the standard values and their string forms. It must be set before the list is
        /// first built, because UpdateSource calls it with no null check.
        /// </summary>
        TypeConverter _converter;

        /// <summary>
        /// Holds the string forms of the standard values and serves as ItemsSource, so any change
        /// here shows up directly in the drop-down.
        /// </summary>
        readonly ObservableCollection<object> _standardValues = new ObservableCollection<object>();

        public ComboBoxEditor()
        {
            DiagnosticsService.AddRef(this);
            // The items source is bound before InitializeComponent, so it is already in place when
            // the XAML is applied.
            ItemsSource = _standardValues;

            InitializeComponent();
        }

        public override void OnApplyTemplate()
        {
            base.OnApplyTemplate();

            // The template must contain a Popup named PART_Popup, or this cast fails. Setting the
            // popup's font weight to normal stops the list items from inheriting the weight set on
            // the editor itself.
            var popup = (Popup)Template.FindName("PART_Popup", this);
            popup.SetValue(FontWeightProperty, FontWeights.Normal);
        }

        private void ComboBoxEditorMouseDoubleClick(object sender, MouseButtonEventArgs mouseButtonEventArgs)
        {
            // Brings the list up to date before stepping through it, so the cycle runs over the
            // current values.
            UpdateSource();

            if (Items.Count == 0)
                return;

            // Moves to the next value and wraps from the last back to the first. With three items,
            // index 2 becomes 0 and index 0 becomes 1.
            if (SelectedIndex == Items.Count - 1)
                SelectedIndex = 0;
            else
                SelectedIndex++;

            // The new choice is committed at once, with no wait for the editor to lose focus.
            UpdateDataSource();

        }

        public TypeConverter Converter
        {
            get { return _converter; }
            set
            {
                if (ReferenceEquals(_converter, value))
                    return;

                // Resetting IsUpdated makes the next UpdateSource rebuild the list for the new
                // converter.
                _converter = value;
                IsUpdated = false;
            }
        }

        public ITypeDescriptorContext Context { get; set; }

        public ObservableCollection<object> StandardValues
        {
            get { return _standardValues; }
        }

        protected override void OnDropDownOpened(EventArgs e)
        {
            // The list is rebuilt before the base class opens the popup, so the popup shows
            // current values.
            UpdateSource();

            base.OnDropDownOpened(e);
        }

        protected override void OnDropDownClosed(EventArgs e)
        {
            base.OnDropDownClosed(e);
            // Commits after the base handling, so the text reflects the item picked from the
            // closed list.
            UpdateDataSource();
        }

        /// <summary>
        /// True once the list matches the current Converter. UpdateSource does nothing while it is
        /// set.
        /// </summary>
        public bool IsUpdated { get; set; }

        private void UpdateSource()
        {
            if (IsUpdated)
                return;

            var toDelete = new List<object>();

            // If the converter reports its values as exclusive, every entry except the selected
            // one is dropped, so old values cannot linger. The selected item stays, which keeps
            // the current text valid. Otherwise all existing entries remain.
            foreach (var standardValue in StandardValues)
            {
                if (ReferenceEquals(SelectedItem, standardValue))
                    continue;

                if (Converter.GetStandardValuesExclusive(Context))
                {
                    toDelete.Add(standardValue);
                }
            }

            foreach (var deleteItem in toDelete)
                StandardValues.Remove(deleteItem);

            var list = Converter.GetStandardValues(Context);

            if (list != null)
            {
                for (int i = 0; i < list.Count; i++)
                {
                    // Each value is converted to a string in the UI culture and inserted at its
                    // position in the converter's list. It is skipped if the conversion gives null
                    // or an equal string is already present, so repeated rebuilds add no
                    // duplicates.
                    var value = Converter.ConvertTo(Context, Thread.CurrentThread.CurrentUICulture, list[i], typeof(string));

                    if (value != null)
                    {
                        if (!StandardValues.Contains(value))
                            StandardValues.Insert(i, value);
                    }
                }
            }

            // Set even when GetStandardValues returns null, so a converter without standard values
            // is not queried again until Converter changes.
            IsUpdated = true;

        }

        protected override void OnGotFocus(RoutedEventArgs e)
        {
            base.OnGotFocus(e);
            UpdateSource();
        }

        protected override void OnKeyDown(KeyEventArgs e)
        {
            base.OnKeyDown(e);

            // Enter commits the text and keeps focus on the editor. The key is marked handled so
            // it goes no further.
            if((e.Key == Key.Enter) || (e.Key == Key.Return))
            {
                UpdateDataSource();
                Focus();
                e.Handled = true;
            }

            if(e.Key == Key.Escape)
            {
                CancelEditing();
                Focus();
                e.Handled = true;
            }
        }

        private void CancelEditing()
        {
            // UpdateTarget reads the bound value back into Text and discards whatever was typed.
            // With no binding this does nothing.
            var bindingExpression = GetBindingExpression(TextProperty);

            if(bindingExpression != null)
                bindingExpression.UpdateTarget();
        }

        private void UpdateDataSource()
        {
            // Pushes the current Text to the bound source. With no binding this does nothing.
            var bindingExpression = GetBindingExpression(TextProperty);

            if (bindingExpression != null)
                bindingExpression.UpdateSource();
        }
    }
}
