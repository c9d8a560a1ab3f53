/*
 * A tree node for a CAD object that keeps its children, text and image in step with that object.
 * Build goes through one static factory, which creates a node and recursively adds a node for
 * every item in the object's ContentList. Each node listens through weak event managers to the
 * object's property changes, its content collection and, when available, its property-grid image.
 * ReceiveWeakEvent routes each event by manager type, and any change to the content collection
 * discards all children and rebuilds them from ContentList.
 */
using System;
using System.Windows;
using Galmeria.Acad;
using Galmeria.Studio.Forms;
using Galmeria.Studio.Tree;
using Galmeria.Wpf.WeekEventManagers;


namespace Galmeria.CAE.GUI.TreeAcadObject
{
    /// <summary>
    /// IsContainerT for IAcadObject class
    /// </summary>
    class ItemContainerAT : ItemContainer, IWeakEventListener

    {
        #region Public and othe members

        /// <summary>
        /// Shared by all nodes; Build is also used to rebuild children after a collection change.
        /// </summary>
        static AcadObjectTreeItemFactory ItemFactory = new AcadObjectTreeItemFactory();
        public static ItemContainer Build(IAcadObject obj)
        {
            return ItemFactory.Build(obj);
        }

        #endregion Public and othe members

        #region ctor

        public ItemContainerAT(IAcadObject acadObject)
        {
            ContainerOwner = acadObject;
            // Weak listeners let the CAD object raise events without keeping this node alive; an
            // empty property name subscribes to changes of every property.
            System.ComponentModel.PropertyChangedEventManager.AddListener(acadObject, this, string.Empty);
            System.Collections.Specialized.CollectionChangedEventManager.AddListener(acadObject.ContentList, this);

            // Image change events are wired only when the object provides a property-grid image.
            IPropertyGridImageProvider imageProvider = acadObject as IPropertyGridImageProvider;
            if (imageProvider != null)
            {
                PropertyGridImageChangedWeakEventManager.AddListener(imageProvider, this);
            }
        }

        private void NotifyCollectionChangedEventHandler(object sender,
            System.Collections.Specialized.NotifyCollectionChangedEventArgs e)
        {
            switch (e.Action)
            {
                case System.Collections.Specialized.NotifyCollectionChangedAction.Add:
                case System.Collections.Specialized.NotifyCollectionChangedAction.Remove:
                case System.Collections.Specialized.NotifyCollectionChangedAction.Replace:
                case System.Collections.Specialized.NotifyCollectionChangedAction.Reset:
                case System.Collections.Specialized.NotifyCollectionChangedAction.Move:
                    // Every action, Move included, rebuilds the whole child list rather than
                    // patching it; each rebuilt child is a new node with its own subscriptions.
                    Children.Clear();
                    foreach (var child in ((AcadObject)ContainerOwner).ContentList)
                    {
                        Children.Add(Build(child));
                    }
                    break;
                default:
                    // Not reached for the five defined actions, which are all handled above.
                    throw new ArgumentOutOfRangeException();
            }
        }

        #endregion ctor

        #region IWeakEventListener Members

        /// <summary>
        /// Returning false for an unknown manager tells the weak event manager the event was not
        /// handled.
        /// </summary>
        public bool ReceiveWeakEvent(Type managerType, object sender, EventArgs e)
        {
            if (managerType == typeof(System.Collections.Specialized.CollectionChangedEventManager))
                NotifyCollectionChangedEventHandler(sender, e as System.Collections.Specialized.NotifyCollectionChangedEventArgs);
            else if (managerType == typeof(System.ComponentModel.PropertyChangedEventManager))
                NotifyPropertyChangedEventHandler(sender, e as System.ComponentModel.PropertyChangedEventArgs);
            else if (managerType == typeof(PropertyGridImageChangedWeakEventManager))
                OnPropertyGridImageChanged();
            else
                return false;
            return true;
        }

        #endregion

        private void NotifyPropertyChangedEventHandler(object sender, System.ComponentModel.PropertyChangedEventArgs propertyChangedEventArgs)
        {
            // Only TreeText and Image changes reach the node; other property names are ignored.
            if (propertyChangedEventArgs.PropertyName == "TreeText")
            {
                OnTextChanged();
            }
            else if (propertyChangedEventArgs.PropertyName == "Image")
            {
                OnImageChanged();
            }
        }

        private class AcadObjectTreeItemFactory
        {
            public ItemContainer Build(IAcadObject obj)
            {
                // The constructor adds no children; they are filled in here, depth first.
                ItemContainerAT container = new ItemContainerAT(obj);

                foreach (var subItem in obj.ContentList)
                {
                    var item = Build(subItem);
                    container.Children.Add(item);
                }
                return container;
            }
        }
    }
}
