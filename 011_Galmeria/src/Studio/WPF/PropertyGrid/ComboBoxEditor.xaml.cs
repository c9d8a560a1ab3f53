using System;
using System.Collections.ObjectModel;
using System.Windows.Controls;
using System.Windows.Input;
using System.ComponentModel;
using System.Linq;
using System.Threading;
using Galmeria.Utils;

namespace Galmeria.Studio.WPF.PropertyGrid
{
    /// <summary>
    /// A combo box that lets the user pick from a list.
    /// </summary>
    public partial class ComboBoxEditor : System.Windows.Controls.ComboBox
    {
        private TypeConverter _converter;
        private readonly ObservableCollection<object> _standardValues = new ObservableCollection<object>();

        public ComboBoxEditor()
        {
			DiagnosticsService.AddRef(this);
            // The combo shows the converter's standard values as text; the value itself travels
            // through the Text binding.
            ItemsSource = _standardValues;
			InitializeComponent();
        }

    	public override void OnApplyTemplate()
		{
			base.OnApplyTemplate();
			//This is hack just because we need to override property template. It is made because
			//1. Some properties are based with bold one line (<Object>Id for example)
			//2. There is no additinal Style for Popup. So XAML has to be copied (source popup.xaml + popup)
			var popup = (System.Windows.Controls.Primitives.Popup)Template.FindName("PART_Popup", this);
			popup.SetValue(System.Windows.Controls.Control.FontWeightProperty, System.Windows.FontWeights.Normal);
			
		}

		/// <summary>
		/// Double-click fills the list if needed, moves to the next value and commits it at once.
		/// With three items, index 2 wraps to 0. An empty list commits nothing.
		/// </summary>
		private void ComboBoxEditorMouseDoubleClick(object sender, MouseButtonEventArgs e)
        {
        	UpdateSource();
			if (Items.Count == 0)
				return;
        	if (SelectedIndex == Items.Count - 1)
				SelectedIndex = 0;
			else
				SelectedIndex += 1;
			UpdateDataSource();

        }

        /// <summary>
        /// Gets or sets the type converter to use.
        /// </summary>
        /// <value>The type converter.</value>
        public TypeConverter Converter
        {
            get { return _converter; }
            set
            {
                if (_converter == value)
                {
                    return;
                }

                _converter = value;
                // A new converter marks the list stale, so the next focus or drop-down refills it.
                IsUpdated = false;
            }
        }

		public ITypeDescriptorContext Context
		{
			get; set;
		}

        /// <summary>
        /// Gets the standard values.
        /// </summary>
        /// <value>The standard values.</value>
        public ObservableCollection<object> StandardValues
        {
            get { return _standardValues; }
        }

        /// <summary>
        /// Raises the <see cref="E:System.Windows.Controls.ComboBox.DropDownOpened"/> routed event.
        /// </summary>
        protected override void OnDropDownOpened(EventArgs e)
        {
            // refresh the list, the value could be changed by other editors, etc.
            UpdateSource();
            base.OnDropDownOpened(e);
        }

        /// <summary>
        /// Raises the <see cref="E:System.Windows.Controls.ComboBox.DropDownClosed"/> routed event.
        /// </summary>
        protected override void OnDropDownClosed(EventArgs e)
        {
            base.OnDropDownClosed(e);
        	// Committing on close writes the value picked from the list without needing Enter.
        	UpdateDataSource();
        }

        /// <summary>
        /// Gets or sets a value indicating whether StandardValues property is updated.
        /// </summary>
        public bool IsUpdated { get; set; }

        /// <summary>
        /// Updates the source.
        /// </summary>
        private void UpdateSource()
        {
            if (!IsUpdated)
            {
                var v = SelectedItem;
                _standardValues.Clear();

                var values = Converter.GetStandardValues(Context);
                if (values != null)
                {
                    for (var i = 0; i < values.Count; i++)
                    {
                        var text = Converter.ConvertTo(
                            Context,
                            Thread.CurrentThread.CurrentUICulture,
                            values[i],
                            typeof(string));
                        if (text != null && !StandardValues.Contains(text))
                        {
                            StandardValues.Add(text);
                        }
                    }
                }

                SelectedItem = v;
                IsUpdated = true;
            }
        }

        /// <summary>
        /// Called before the <see cref="E:System.Windows.UIElement.GotFocus"/> event 
        /// occurs.
        /// </summary>
        /// <param name="e">The data for the event.</param>
        protected override void OnGotFocus(System.Windows.RoutedEventArgs e)
        {
            base.OnGotFocus(e);
            UpdateSource();
        }

        /// <summary>
        /// Invoked when an unhandled <see cref="E:System.Windows.Input.Keyboard.KeyDown"/> 
        /// attached event reaches an element in its route that is derived from this 
        /// class. Implement this method to add class handling for this event.
        /// </summary>
        /// <param name="e">The <see cref="T:System.Windows.Input.KeyEventArgs"/> that 
        /// contains the event data.</param>
        protected override void OnKeyDown(KeyEventArgs e)
        {
            base.OnKeyDown(e);
            // Enter commits, Escape restores Text from the source, and any other key marks the
            // property as being edited.
            if (e.Key == Key.Return || e.Key == Key.Return)
            {
				UpdateDataSource();
                Focus();
                e.Handled = true;
            }
			else if (e.Key == Key.Escape)
			{
				CancelEditing();
				Focus();
				e.Handled = true;
			}
			else
			{
				EditActive = true;
			}
        }

		private void CancelEditing()
		{
			// UpdateTarget reloads Text from the bound property, which drops what was typed.
			var b = GetBindingExpression(TextProperty);
			if (b != null)
				b.UpdateTarget();
			EditActive = false;
		}

		/// <summary>
		/// The edit flag lives on the PropertyViewModel. With another DataContext it reads false
		/// and ignores writes.
		/// </summary>
		private bool EditActive
		{
			get
			{
				var pvm = DataContext as PropertyViewModel;
				return pvm != null && pvm.EditActive;
			}
			set
			{
				var pvm = DataContext as PropertyViewModel;
				if (pvm != null)
					pvm.EditActive = value;
			}
		}

		/// <summary>
		/// Pushes Text to the bound property and ends the edit state. Called on Enter,
		/// double-click, drop-down close and focus loss.
		/// </summary>
		private void UpdateDataSource()
		{
			var b = GetBindingExpression(TextProperty);
			if (b != null)
				b.UpdateSource();
			EditActive = false;
		}

        private void ComboBoxEditor_OnLostFocus(object sender, System.Windows.RoutedEventArgs e)
        {
        	UpdateDataSource();
        }
    }
}
