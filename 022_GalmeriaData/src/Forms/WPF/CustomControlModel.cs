/*
 * Decides whether a selected item is shown with its own custom property control or with the
 * default one, and exposes that choice through bindable properties. Load takes the control from
 * the item's object when that object implements IDbPropertyCustomControlProvider, configures it
 * and hands its property grid to the tree control. The current control's PropertyChanged is
 * forwarded as CustomPropertyChanged, and the subscription moves with each control swap.
 */
using System;
using System.ComponentModel;
using System.Windows;
using Galmeria.Reflection;
using Galmeria.Studio.Forms;

namespace Galmeria.Data.Forms.WPF
{
    class CustomControlModel : INotifyPropertyChanged
    {
        private IDbPropertyCustomControl _propertyCustomControl;
        private bool _isCustomControl;
        private IItemObject _itemObject;

        public FrameworkElement CustomControl { get { return PropertyCustomControl as FrameworkElement; } }

        private IDbPropertyCustomControl PropertyCustomControl
        {
            get { return _propertyCustomControl; }
            set
            {
                // Unsubscribing from the old control first stops it from raising
                // CustomPropertyChanged through this model; bindings are notified before the new
                // control is subscribed.
                if (_propertyCustomControl != null)
                {
                    _propertyCustomControl.PropertyChanged -= PropertyCustomControlPropertyChanged;
                }

                _propertyCustomControl = value;

                OnPropertyChanged("CustomControl");
                OnPropertyChanged("PropertyCustomControl");

                if (_propertyCustomControl != null)
                {
                    _propertyCustomControl.PropertyChanged += PropertyCustomControlPropertyChanged;
                }
            }
        }

        void PropertyCustomControlPropertyChanged(object sender, EventArgs e)
        {
            OnCustomPropertyChanged();
        }

        public bool IsCustomControl
        {
            get { return _isCustomControl; }
            set
            {
                _isCustomControl = value;
                // IsDefaultControl is derived from this flag, so both names are notified on each
                // assignment.
                OnPropertyChanged("IsDefaultControl");
                OnPropertyChanged("IsCustomControl");
            }
        }

        public bool IsDefaultControl { get { return !IsCustomControl; } }

        public void Load(IItemObject itemObject, bool isReadOnly, ITreeControl control, bool onlyIfItemChanged = true)
        {
            // Load starts in the default state, and every early return below leaves
            // IsCustomControl false; the previous control is deselected even when it will be
            // reused.
            IsCustomControl = false;

            if (PropertyCustomControl != null)
            {
                PropertyCustomControl.SelectObject(null);
            }

            if (itemObject == null)
            {
                return;
            }

            // With onlyIfItemChanged true and the same item instance, the existing control is
            // reused and only reconfigured; passing false forces a fresh provider lookup.
            if (!ReferenceEquals(_itemObject, itemObject) || !onlyIfItemChanged)
            {
                var provider = itemObject.Object as IDbPropertyCustomControlProvider;

                // An object without a provider leaves _itemObject and the old control in place, so
                // a later Load of the same item looks it up again.
                if (provider == null)
                {
                    return;
                }

                _itemObject = itemObject;

                PropertyCustomControl = provider.DbPropertyCustomControl;

                if (PropertyCustomControl == null)
                {
                    return;
                }
            }

            // Also catches a null control when the same item is reloaded, since null is not a
            // FrameworkElement.
            if (!(PropertyCustomControl is FrameworkElement))
            {
                return;
            }

            // IsReadOnly and SelectObject are applied on every successful Load, including reuse;
            // ShowDescription is copied only here, so changing it takes effect on the next Load.
            PropertyCustomControl.IsReadOnly = isReadOnly;
            PropertyCustomControl.SelectObject(itemObject);
            PropertyCustomControl.ShowDescription = ShowDescription;

            if (control != null)
            {
                control.PropertyGrid = PropertyCustomControl.PropertyGrid;
            }

            IsCustomControl = true;
        }

        protected internal bool ShowDescription { get; set; }

        #region Property Changed

        #region INotifyPropertyChanged Members

        public event PropertyChangedEventHandler PropertyChanged;

        private void OnPropertyChanged(string property)
        {
            if (PropertyChanged != null)
            {
                PropertyChanged(this, new PropertyChangedEventArgs(property));
            }
        }

        #endregion

        #region CustomPropertyChanged

        public event EventHandler CustomPropertyChanged;

        internal void OnCustomPropertyChanged()
        {
            if (CustomPropertyChanged != null)
            {
                CustomPropertyChanged(this, EventArgs.Empty);
            }
        }

        #endregion

        #endregion
    }
}
