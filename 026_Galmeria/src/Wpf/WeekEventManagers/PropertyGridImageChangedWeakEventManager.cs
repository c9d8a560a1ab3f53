/*
 * Hooks each source's PropertyGridImageChanged through this manager and passes every raised event
 * on to the listeners registered for that source. The base class calls StartListening when a
 * source gets its first listener and StopListening when it has none left. As a result, the source
 * holds a reference only to the manager's handler.
 */
using System;
using System.Windows;

using Galmeria.Studio.Forms;

namespace Galmeria.Wpf.WeekEventManagers
{
    /// <summary>
    /// Lets listeners receive PropertyGridImageChanged through weak references, so subscribing never keeps a
    /// listener alive.
    /// </summary>
    public class PropertyGridImageChangedWeakEventManager : WeakEventManager
    {
        private static PropertyGridImageChangedWeakEventManager CurrentManager
        {
            get
            {
                // The base class keeps one manager per type, and the first use creates and stores
                // it.
                Type type = typeof(PropertyGridImageChangedWeakEventManager);
                var manager = (PropertyGridImageChangedWeakEventManager)GetCurrentManager(type);

                if (manager == null)
                {
                    manager = new PropertyGridImageChangedWeakEventManager();
                    SetCurrentManager(type, manager);
                }
                return manager;
            }
        }

        public static void AddListener(IPropertyGridImageProvider source, IWeakEventListener listener)
        {
            CurrentManager.ProtectedAddListener(source, listener);
        }

        public static void RemoveListener(IPropertyGridImageProvider source, IWeakEventListener listener)
        {
            CurrentManager.ProtectedRemoveListener(source, listener);
        }

        protected override void StartListening(object source)
        {
            ((IPropertyGridImageProvider)source).PropertyGridImageChanged += ImageChanged;
        }

        void ImageChanged(object sender, EventArgs e)
        {
            // DeliverEvent calls ReceiveWeakEvent on each listener of the sender that is still
            // alive.
            DeliverEvent(sender, e);
        }

        protected override void StopListening(object source)
        {
            ((IPropertyGridImageProvider)source).PropertyGridImageChanged -= ImageChanged;
        }
    }
}
