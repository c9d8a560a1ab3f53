using System;
using System.ComponentModel;
using Galmeria.Studio.Tree;

namespace Galmeria.Studio
{
	/// <summary>
	/// Base of the database records whose category a user can change (the category is made from their
	/// properties): a change of such a property, made through CategoryUtils.SetCategoryChangedValue, tells
	/// the containers that group the record by Category.
	/// </summary>
	public abstract class CategoryUtilsProviderBase : ICategoryUtilsProvider, ICategoryProvider
	{
		public virtual string Category { get; set; }

		public event EventHandler CategoryChanged;

		public event PropertyChangedEventHandler PropertyChanged;

		/// <summary>
		/// PropertyChanged for Category is raised before CategoryChanged.
		/// </summary>
		public virtual void OnCategoryChanged()
		{
			if (PropertyChanged != null)
				PropertyChanged(this, new PropertyChangedEventArgs("Category"));
			if (CategoryChanged != null)
				CategoryChanged(this, EventArgs.Empty);
		}
	}
}
