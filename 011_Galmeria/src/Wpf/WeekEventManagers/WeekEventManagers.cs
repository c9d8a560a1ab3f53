/*
 * Two WeakEventManager subclasses let listeners receive INotifyPropertyChanged.PropertyChanged and
 * PropertyViewModel.InstanceValueChanged without the source keeping them alive. Callers use the
 * static AddListener and RemoveListener. These reach one manager instance per type, created and
 * registered through GetCurrentManager and SetCurrentManager on first use. WPF calls
 * StartListening when a source gets its first listener and StopListening when it loses its last.
 * The handlers forward each raised event to live listeners through DeliverEvent.
 */
using System.ComponentModel;
using System.Windows;
using Galmeria.Studio.WPF.PropertyGrid;

namespace Galmeria.Wpf.WeekEventManagers
{
    class PropertyChangedWeakEventManager : WeakEventManager
    {
        protected override void StartListening(object source)
        {
            // AddListener only accepts INotifyPropertyChanged sources, so this cast matches what
            // was registered.
            var propertyChanged = source as INotifyPropertyChanged;
            propertyChanged.PropertyChanged += ItemCategoryChanged;
        }

        /// <summary>
        /// Takes EventArgs, which a PropertyChanged handler accepts through delegate
        /// contravariance. DeliverEvent passes the original sender and args to each listener's
        /// ReceiveWeakEvent.
        /// </summary>
        void ItemCategoryChanged(object sender, System.EventArgs e)
        {
            DeliverEvent(sender, e);
        }

        protected override void StopListening(object source)
        {
            var propertyChanged = source as INotifyPropertyChanged;
            // Detaches the same handler attached in StartListening, so the source stops
            // referencing the manager.
            propertyChanged.PropertyChanged -= ItemCategoryChanged;
        }

        private static PropertyChangedWeakEventManager CurrentManager
        {
            get
            {
                // The first access creates and registers the instance; later accesses return the
                // registered one.
                System.Type managerType = typeof (PropertyChangedWeakEventManager);
                PropertyChangedWeakEventManager manager =
                    (PropertyChangedWeakEventManager) GetCurrentManager(managerType);
                if (manager == null)
                {
                    manager = new PropertyChangedWeakEventManager();
                    SetCurrentManager(managerType, manager);
                }

                return manager;
            }
        }

        public static void AddListener(INotifyPropertyChanged source, IWeakEventListener listener)
        {
            // The listener is held weakly, so it can be collected even if RemoveListener is never
            // called.
            CurrentManager.ProtectedAddListener(source, listener);
        }

        public static void RemoveListener(INotifyPropertyChanged source, IWeakEventListener listener)
        {
            CurrentManager.ProtectedRemoveListener(source, listener);
        }
    }

    class InstanceValueChangedWeakEventManager : WeakEventManager
    {
        protected override void StartListening(object source)
        {
            // Same pattern as the manager above, for PropertyViewModel's InstanceValueChanged
            // event.
            var instanceValueChanged = source as PropertyViewModel;
            instanceValueChanged.InstanceValueChanged += Changed;
        }

        void Changed(object sender, System.EventArgs e)
        {
            // Forwards sender and args unchanged to the listeners registered for this source.
            DeliverEvent(sender, e);
        }

        protected override void StopListening(object source)
        {
            var instanceValueChanged = source as PropertyViewModel;
            // Must remove the handler added in StartListening, or the view model keeps a reference
            // to the manager.
            instanceValueChanged.InstanceValueChanged -= Changed;
        }

        static InstanceValueChangedWeakEventManager CurrentManager
        {
            get
            {
                // Lazily creates the single instance, as in the property-changed manager.
                System.Type managerType = typeof (InstanceValueChangedWeakEventManager);
                InstanceValueChangedWeakEventManager manager =
                    (InstanceValueChangedWeakEventManager) GetCurrentManager(managerType);
                if (manager == null)
                {
                    manager = new InstanceValueChangedWeakEventManager();
                    SetCurrentManager(managerType, manager);
                }

                return manager;
            }
        }

        /// <summary>
        /// The listener must implement IWeakEventListener and handle the event in ReceiveWeakEvent.
        /// </summary>
        public static void AddListener(PropertyViewModel source, IWeakEventListener listener)
        {
            CurrentManager.ProtectedAddListener(source, listener);
        }

        public static void RemoveListener(PropertyViewModel source, IWeakEventListener listener)
        {
            CurrentManager.ProtectedRemoveListener(source, listener);
        }
    }
}
