/*
 * A WPF weak-event manager for CollectionChanged on IItemCollection<IItem>. Listeners are held
 * weakly, so a collection does not keep its listeners alive. The static AddListener and
 * RemoveListener go through one manager per type, created on first use. WeakEventManager calls
 * StartListening when a source gets its first listener and StopListening after its last one.
 * Changed forwards each event through DeliverEvent to every live listener's ReceiveWeakEvent.
 */
using System.Windows;
using Galmeria.Studio.Tree;
using System;

namespace Galmeria.Wpf.WeekEventManagers
{
    class CompositeChildrenWeakEventManager : WeakEventManager
    {
        #region Overrides of WeakEventManager
        protected override void StartListening(object source)
        {
            // The source must be an IItemCollection<IItem>; the public methods accept only that
            // type.
            IItemCollection<IItem> collection = source as IItemCollection<IItem>;
            collection.CollectionChanged += Changed;
        }

        void Changed(object sender, EventArgs e)
        {
            // DeliverEvent looks up the listeners registered for this sender and calls each one
            // that is still alive.
            DeliverEvent(sender, e);
        }

        protected override void StopListening(object source)
        {
            IItemCollection<IItem> collection = source as IItemCollection<IItem>;
            collection.CollectionChanged -= Changed;
        }

        #endregion

        /// <summary>
        /// Returns the manager registered for this type in the current thread's weak-event table,
        /// creating and registering it when none exists yet.
        /// </summary>
        private static CompositeChildrenWeakEventManager CurrentManager
        {
            get
            {
                Type type = typeof(CompositeChildrenWeakEventManager);
                // ReSharper disable SuspiciousTypeConversion.Global
                CompositeChildrenWeakEventManager manager =
                    (CompositeChildrenWeakEventManager)GetCurrentManager(type);
                // ReSharper restore SuspiciousTypeConversion.Global
                if (manager == null)
                {
                    manager = new CompositeChildrenWeakEventManager();
                    SetCurrentManager(type, manager);
                }
                return manager;
            }
        }

        public static void AddListener(IItemCollection<IItem> source, IWeakEventListener listener)
        {
            CurrentManager.ProtectedAddListener(source, listener);
        }

        public static void RemoveListener(IItemCollection<IItem> source, IWeakEventListener listener)
        {
            CurrentManager.ProtectedRemoveListener(source, listener);
        }
    }
}
