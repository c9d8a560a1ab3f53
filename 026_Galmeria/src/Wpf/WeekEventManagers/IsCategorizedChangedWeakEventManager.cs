/*
 * Lets view models receive an IItemComposite's IsCategorizedChanged through WPF's weak event
 * pattern, so the composite holds no strong reference to them. WeakEventManager calls
 * StartListening and StopListening as a source gains its first or loses its last listener, and
 * Changed hands each event to the listeners registered for that sender.
 */
using System;
using Galmeria.Studio.Tree;
using System.Windows;

namespace Galmeria.Wpf.WeekEventManagers
{
    class IsCategorizedChangedWeakEventManager : WeakEventManager
    {
        protected override void StartListening(object source)
        {
            var i = source as IItemComposite;
            i.IsCategorizedChanged += Changed;
        }

        private void Changed(object sender, EventArgs e)
        {
            // Listeners receive it via ReceiveWeakEvent with this manager's type.
            DeliverEvent(sender, e);
        }

        protected override void StopListening(object source)
        {
            var i = source as IItemComposite;
            i.IsCategorizedChanged -= Changed;
        }

        private static IsCategorizedChangedWeakEventManager CurrentManager
        {
            get
            {
                var managerType = typeof(IsCategorizedChangedWeakEventManager);
                // Created on first use and stored with SetCurrentManager, so later calls share one
                // instance.
                var currentManager = (IsCategorizedChangedWeakEventManager)GetCurrentManager(managerType);
                if (currentManager == null)
                {
                    currentManager = new IsCategorizedChangedWeakEventManager();
                    SetCurrentManager(managerType, currentManager);
                }

                return currentManager;
            }
        }

        public static void AddListener(IItemComposite source, IWeakEventListener listener)
        {
            CurrentManager.ProtectedAddListener(source, listener);
        }

        public static void RemoveListener(IItemComposite source, IWeakEventListener listener)
        {
            CurrentManager.ProtectedRemoveListener(source, listener);
        }
    }
}
