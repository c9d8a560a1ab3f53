using System;
using System.ComponentModel;

namespace Galmeria.Studio
{
    /// <summary>
    /// Base of the catalogue records whose category is worked out from their other values: the
    /// setters report a change through CategoryUtils.SetCategoryChangedValue, and the record then
    /// raises PropertyChanged("Category") and CategoryChanged, as Item does.
    /// </summary>
    public abstract class CategoryUtilsProviderBase : ICategoryUtilsProvider, INotifyPropertyChanged
    {
        public abstract string Category { get; set; }

        public event EventHandler CategoryChanged;

        public event PropertyChangedEventHandler PropertyChanged;

        protected void OnPropertyChanged(string propertyName)
        {
            if (PropertyChanged != null)
                PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
        }

        void ICategoryUtilsProvider.OnCategoryChanged()
        {
            OnPropertyChanged("Category");
            if (CategoryChanged != null)
                CategoryChanged(this, EventArgs.Empty);
        }
    }
}
