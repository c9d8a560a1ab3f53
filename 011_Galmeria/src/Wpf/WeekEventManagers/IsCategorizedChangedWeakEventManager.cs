/*
 * A WeakEventManager for the IsCategorizedChanged event of IItemComposite. Listeners are held
 * weakly, so a source does not keep them alive. A single manager instance per type is created
 * lazily through GetCurrentManager and SetCurrentManager. WPF calls StartListening for a source
 * when it gets its first listener and StopListening when none remain. Changed forwards each event
 * through DeliverEvent to the listeners' ReceiveWeakEvent.
 */
using System;
using Galmeria.Studio.Tree;
using System.Windows;

namespace Galmeria.Wpf.WeekEventManagers
{
    internal class IsCategorizedChangedWeakEventManager : WeakEventManager
    {
        protected override void StartListening(object source)
        {
            IItemComposite typedSource = source as IItemComposite;
            typedSource.IsCategorizedChanged += new EventHandler(Changed);
        }

        void Changed(object sender, EventArgs e)
        {
            DeliverEvent(sender, e);
        } //method 

        protected override void StopListening(object source)
        {
            IItemComposite typedSource = source as IItemComposite;
            // Removal works because a new delegate for the same instance and method compares equal
            // to the one added.
            typedSource.IsCategorizedChanged -= new EventHandler(Changed);
        }

        static IsCategorizedChangedWeakEventManager CurrentManager
        {
            get
            {
                Type managerType = typeof(IsCategorizedChangedWeakEventManager);

                IsCategorizedChangedWeakEventManager currentManager =
                    (IsCategorizedChangedWeakEventManager)GetCurrentManager(managerType);

                // Creates the manager on first use and registers it, so later calls share that one
                // instance.
                if (currentManager == null)
                {
                    currentManager = new IsCategorizedChangedWeakEventManager();

                    SetCurrentManager(managerType, currentManager);
                }
                return currentManager;
            } //get
        } //prop

        public static void AddListener(IItemComposite source, IWeakEventListener listener)
        {
            CurrentManager.ProtectedAddListener(source, listener);
        }
        public static void RemoveListener(IItemComposite source, IWeakEventListener listener)
        {
            CurrentManager.ProtectedRemoveListener(source, listener);
        }
    } //class
}
