using System;
using System.ComponentModel;
using Galmeria.Studio;

namespace Galmeria.Data
{
    /// <summary>
    /// Base of the catalog objects kept in database tables: its row id, the name the catalog gives
    /// it, the category it is listed under (a change is announced) and the CAD object type it
    /// describes.
    /// </summary>
    public abstract class DbObject : IDbObject, ICategoryUtilsProvider
    {
        private string _category = string.Empty;

        public int DbId { get; set; }

        public abstract string DbName { get; set; }

        public bool IsDbSerialization { get; set; }

        public virtual string Category
        {
            get { return _category; }
            set { CategoryUtils.SetCategoryChangedValue(ref _category, value, this); }
        }

        public event EventHandler CategoryChanged;

        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>The type of the CAD object this entry describes; derived classes that have one say it.</summary>
        public virtual Type ObjectType()
        {
            throw new NotSupportedException(string.Format("{0} describes no object type", GetType().Name));
        }

        /// <summary>The table's empty object (DbEmptyObjectManager); derived classes that keep it override this.</summary>
        public virtual void SetEmptyObject(IDbObject emptyObject)
        {
        }

        /// <summary>Sets a property that the category is made from; a real change is announced as a category change.</summary>
        protected void SetCategoryChangedValue<T>(ref T valRef, T newValue)
        {
            CategoryUtils.SetCategoryChangedValue(ref valRef, newValue, this);
        }

        /// <summary>Called before the category changes.</summary>
        protected virtual void OnCategoryChanging()
        {
        }

        public virtual void OnCategoryChanged()
        {
            var handler = CategoryChanged;
            if (handler != null)
                handler(this, EventArgs.Empty);
            OnPropertyChanged("Category");
        }

        protected void OnPropertyChanged(string propertyName)
        {
            var handler = PropertyChanged;
            if (handler != null)
                handler(this, new PropertyChangedEventArgs(propertyName));
        }

        public override string ToString()
        {
            return DbName ?? string.Empty;
        }
    }
}
