/*
 * Holds the child view models of one composite view model and keeps each child's ParentViewModel
 * in step with membership. Added children point to the owner and removed children are cleared.
 * Parent links are updated before the base class raises the event, so subscribers already see the
 * new parents.
 */
using System.Collections.Specialized;
using System.Collections.ObjectModel;
using System;
using Galmeria.Studio.Tree;
using Galmeria.Studio.WPF.TreeControl.ViewModel;

namespace Galmeria.Studio.WPF.TreeControl.ViewModel
{
    public class ChildrenObservableCollection : ObservableCollection<ItemViewModel>
    {
        private readonly ItemCompositeViewModel _itemCompositeViewModel;

        public ChildrenObservableCollection(ItemCompositeViewModel itemCompositeViewModel)
        {
            _itemCompositeViewModel = itemCompositeViewModel;
        }

        protected override void OnCollectionChanged(NotifyCollectionChangedEventArgs e)
        {
            switch (e.Action)
            {
                case NotifyCollectionChangedAction.Add:
                    foreach (ItemViewModel item in e.NewItems)
                        item.ParentViewModel = _itemCompositeViewModel;
                    break;
                case NotifyCollectionChangedAction.Remove:
                    foreach (ItemViewModel item in e.OldItems)
                        item.ParentViewModel = null;
                    break;
                // ObservableCollection.Clear raises Reset with no OldItems, so this loop runs only
                // for Reset events that carry old items.
                case NotifyCollectionChangedAction.Reset:
                    if(e.OldItems != null)
                        foreach (ItemViewModel item in e.OldItems)
                            item.ParentViewModel = null;
                    break;
                // Parent links are left as they are for Replace and Move.
                case NotifyCollectionChangedAction.Replace:
                case NotifyCollectionChangedAction.Move:
                    break;
                default:
                    // Any action value outside the five handled ones throws before the base event
                    // is raised.
                    throw new ArgumentOutOfRangeException();
            }
            base.OnCollectionChanged(e);
        }
    }
}
