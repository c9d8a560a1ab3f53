/*
 * Weak event manager for ICategoryProvider.CategoryChanged. Listeners register through the static
 * AddListener and RemoveListener methods, and the manager, not the listener, subscribes to the
 * source, so the source does not keep its listeners alive. One manager instance is created on
 * first use and stored with SetCurrentManager under this type. WeakEventManager calls
 * StartListening when a source gets its first listener and StopListening when it has none left.
 * ItemCategoryChanged forwards each raised event to the listeners through DeliverEvent.
 */
using System;
using System.Windows;

using Galmeria.Studio.Tree;

namespace Galmeria.Wpf.WeekEventManagers
{
    public class CategoryChangedWeakEventManager : WeakEventManager
    {
        private static CategoryChangedWeakEventManager CurrentManager
        {
            get
            {
                Type type = typeof(CategoryChangedWeakEventManager);
                CategoryChangedWeakEventManager manager =
                    (CategoryChangedWeakEventManager)GetCurrentManager(type);

                if (manager == null)
                {
                    manager = new CategoryChangedWeakEventManager();
                    SetCurrentManager(type, manager);
                }
                return manager;
            }
        }

        public static void AddListener(ICategoryProvider source, IWeakEventListener listener)
        {
            CurrentManager.ProtectedAddListener(source, listener);
        }

        public static void RemoveListener(ICategoryProvider source, IWeakEventListener listener)
        {
            CurrentManager.ProtectedRemoveListener(source, listener);
        }

        protected override void StartListening(object source)
        {
            // The source always arrives as an ICategoryProvider, because the static methods only
            // accept that type.
            var typedSource = source as ICategoryProvider;
            typedSource.CategoryChanged += ItemCategoryChanged;
        }

        void ItemCategoryChanged(object sender, EventArgs e)
        {
            DeliverEvent(sender, e);
        }

        protected override void StopListening(object source)
        {
            var typedSource = source as ICategoryProvider;
            typedSource.CategoryChanged -= ItemCategoryChanged;
        }
    }
}
