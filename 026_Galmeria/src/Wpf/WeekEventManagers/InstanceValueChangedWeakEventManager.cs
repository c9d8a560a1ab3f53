/*
 * Weak event manager for PropertyViewModel.InstanceValueChanged, so that listeners are held weakly
 * and are not kept alive by the view model. The manager instance is created on first use and
 * registered with the base class for reuse. The base class calls StartListening when a source
 * gains its first listener and StopListening when it no longer has any.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using Galmeria.Studio.WPF.PropertyGrid;

namespace Galmeria.Wpf.WeekEventManagers
{
    class InstanceValueChangedWeakEventManager : WeakEventManager
    {

        static InstanceValueChangedWeakEventManager CurrentManager
        {
            get
            {
                var managerType = typeof (InstanceValueChangedWeakEventManager);
                // Looks up the registered instance, creating and registering one if none exists
                // yet.
                var manager = (InstanceValueChangedWeakEventManager)GetCurrentManager(managerType);

                if (manager == null)
                {
                    manager = new InstanceValueChangedWeakEventManager();
                    SetCurrentManager(managerType, manager);
                }

                return manager;
            }
        }


        public static void AddListener(PropertyViewModel source, IWeakEventListener listener)
        {
            CurrentManager.ProtectedAddListener(source, listener);
        }

        public static void RemoveListener(PropertyViewModel source, IWeakEventListener listener)
        {
            CurrentManager.ProtectedRemoveListener(source, listener);
        }


        protected override void StartListening(object source)
        {
            var scheduleVM = source as PropertyViewModel;
            // The source is expected to be a PropertyViewModel, as the public add and remove
            // methods require.
            scheduleVM.InstanceValueChanged += Changed;
        }

        void Changed(object sender, EventArgs e)
        {
            // Forwards the event to every live listener registered for the sender.
            DeliverEvent(sender, e);
        }

        protected override void StopListening(object source)
        {
            var scheduleVM = source as PropertyViewModel;
            scheduleVM.InstanceValueChanged -= Changed;
        }
    }
}
