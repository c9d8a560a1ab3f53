/*
 * Holds the items offered for choice and the one chosen, and tells bindings when the choice
 * changes.
 */
using System.Collections.ObjectModel;
using System.ComponentModel;
using Galmeria.Studio.Tree;

namespace Galmeria.Wpf
{
    /// <summary>
    /// The list and choice behind ItemSelector (its DataContext).
    /// </summary>
    class Selector : INotifyPropertyChanged
    {
        private IItem _selectedItem;

        public Selector()
        {
            // Items is created once here and never replaced, so bindings follow only the
            // collection's own notifications.
            Items = new ObservableCollection<IItem>();
        }

        public ObservableCollection<IItem> Items { get; private set; }

        public IItem SelectedItem
        {
            get { return _selectedItem; }
            // PropertyChanged is raised on every set, even when the same item is set again.
            set
            {
                _selectedItem = value;
                if (PropertyChanged != null) PropertyChanged(this, new PropertyChangedEventArgs("SelectedItem"));
            }
        }

        public event PropertyChangedEventHandler PropertyChanged;
    }
}
