/*
 * Persists a layout for a window or an enclosing UserControl through SettingsManager under a name
 * built from the window's name and SaveName. On its first Loaded, the control finds its window and
 * target element, registers itself as a setting record, loads the stored setting, and then raises
 * LoadPositions. When the window closes, or a Control target unloads, it saves and then removes
 * that setting. The _isLoaded flag pairs these steps, so repeated Loaded or unload events do
 * nothing until the opposite step has run.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using Galmeria.Utils;
using Galmeria.Wpf;
using System.Windows.Markup;

namespace Galmeria.Studio.WPF.SaveFormPosition
{
    public partial class SaveFormPositionControl : UserControl, ISettingItem
    {
        /// <summary>
        /// Dependency property backing SaveName, so the name can be set from markup or by binding
        /// as well as through the constructor.
        /// </summary>
        public static readonly DependencyProperty SaveNameProperty = DependencyProperty.Register("SaveName", typeof(string), typeof(SaveFormPositionControl));

        /// <summary>
        /// True between a handled Loaded and the following Unload; it stops a second registration
        /// or a second save.
        /// </summary>
        private bool _isLoaded;

        private Window _parentWindow;

        private ContentControl _targetElement;

        private SaveTargetEnum _saveTarget;

        public Window ParentWindow
        {
            get { return _parentWindow; }
        }

        public ContentControl TargetElement
        {
            get { return _targetElement; }
            set { _targetElement = value; }
        }

        public SaveTargetEnum SaveTarget
        {
            get { return _saveTarget; }
            set { _saveTarget = value; }
        }

        public string SaveName
        {
            get
            {
                return (string)GetValue(SaveNameProperty);
            }
            set
            {
                SetValue(SaveNameProperty, value);
            }
        }

        public SaveFormPositionControl()
        {
            InitializeComponent();
        }

        public SaveFormPositionControl(string saveName, SaveTargetEnum saveTarget)
            : this()
        {
            SaveName = saveName;
            SaveTarget = saveTarget;
        }

        /// <summary>
        /// Walks the visual tree upward one parent at a time, starting above the child itself, and
        /// returns the nearest ancestor of type T, or null once the root is passed.
        /// </summary>
        private T FindParent<T>(DependencyObject child)
            where T : DependencyObject
        {
            //we've reached the end of the tree
            if (child == null)
                return null;
            //get parent item
            DependencyObject parentObject = VisualTreeHelper.GetParent(child);
            //check if the parent matches the type we're looking for
            T parent = parentObject as T;
            if (parent != null)
                return parent;
            else
                return FindParent<T>(parentObject);
        }

        public event EventHandler LoadPositions;

        private void SaveFormPositionControl_Loaded(object sender, EventArgs e)
        {
            if (_isLoaded) return;
            _isLoaded = true;

            // GetWindow can give null when the control is not hosted in a window; then no Closing
            // hook is attached and SettingName falls back to SaveName alone.
            _parentWindow = Window.GetWindow(this);
            if (_targetElement == null)
            {
                // Only fills the target when none was assigned beforehand; for Form the window
                // itself serves as the target, since Window is a ContentControl.
                if (SaveTarget == SaveTargetEnum.Control)
                    _targetElement = FindParent<UserControl>(this);
                else
                    _targetElement = _parentWindow;
            }

            // The target's Unloaded triggers a save only for Control targets; Form targets rely on
            // the window's Closing.
            if (SaveTarget == SaveTargetEnum.Control && TargetElement != null)
            {
                _targetElement.Unloaded += _targetElement_Unloaded;
            }

            if (_parentWindow != null)
            {
                _parentWindow.Closing += _parentWindow_Closing;
            }

            // The serializer and this record are registered before LoadSetting, so the loaded
            // values have a record to be applied to.
            SettingsManager.AddSettigs<SaveFormPositionControl, SaveFormPositionSerializer>(SettingName, null, null);
            SettingsManager.AddSettingRecord(SettingName, this);

            Galmeria.Utils.SettingsManager.LoadSetting(SettingName);

            if (LoadPositions != null)
                LoadPositions(this, EventArgs.Empty);
        }

        private void _targetElement_Unloaded(object sender, RoutedEventArgs e)
        {
            Unload();
        }

        private void Unload()
        {
            // Ignores a call without a matching load, such as Closing after the target already
            // unloaded, so the setting is saved once.
            if (!_isLoaded) return;
            _isLoaded = false;
            // Saves before removal, since the record is needed to produce the saved values.
            SettingsManager.SaveSetting(SettingName);
            SettingsManager.RemoveSetting(SettingName);
        }

        private void _parentWindow_Closing(object sender, EventArgs e)
        {
            Unload();
        }

        /// <summary>
        /// Example: window "Main" with SaveName "Grid" gives "SaveWindowPosition.Main.Grid.xml"; an
        /// unnamed window with SaveName "Grid" gives "SaveWindowPosition..Grid.xml"; no window and
        /// a null or empty SaveName gives "SaveWindowPosition.xml".
        /// </summary>
        public string SettingName
        {
            get
            {
                string windowName = SaveName;
                if (ParentWindow != null)
                {
                    if (SaveName != null)
                        windowName = ParentWindow.Name + "." + SaveName;
                    else
                        windowName = ParentWindow.Name;
                }
                if (!string.IsNullOrEmpty(windowName))
                    return "SaveWindowPosition." + windowName + ".xml";
                return "SaveWindowPosition.xml";
            }
        }
    }

    public enum SaveTargetEnum
    {
        Form,
        Control
    }
}
