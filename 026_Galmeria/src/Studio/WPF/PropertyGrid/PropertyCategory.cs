using System;
using System.ComponentModel;
using System.Linq;
using Galmeria.Reflection;
using Galmeria.Utils;

namespace Galmeria.Studio.WPF.PropertyGrid
{
    /// <summary>
    /// A single category of property view models. 
    /// </summary>
    internal class PropertyCategory : INotifyPropertyChanged{
        /// <summary>
        /// Categories start expanded.
        /// </summary>
        private bool _isExpanded = true;

        /// <summary>
        /// Создает новую категорию с указанным именем.
        /// </summary>
        public PropertyCategory(string name) {
            DiagnosticsService.AddRef(this, typeof(PropertyCategory));
            Name = name;
            // Sorted by PropertyOrderAttribute.Order ascending, with properties lacking the
            // attribute treated as int.MaxValue so they go last. Equal orders fall back to
            // DisplayName, e.g. orders 1, 5, then unordered "Height", "Width".
            Properties = new SortedObservableCoolection<PropertyViewModel>(
                (obj1, obj2) => {
                                 PropertyOrderAttribute x = obj1.Property != null ? obj1.Property.Attributes[typeof (PropertyOrderAttribute)] as PropertyOrderAttribute : null;
                                 PropertyOrderAttribute y = obj2.Property != null ? obj2.Property.Attributes[typeof (PropertyOrderAttribute)] as PropertyOrderAttribute : null;
                                   
                                 int order1 = x != null ? x.Order : int.MaxValue;
                                 int order2 = y != null ? y.Order : int.MaxValue;
                                 // If either row has no descriptor, equal orders compare as equal.
                                 if(order2 == order1 && obj1.Property != null && obj2.Property != null)
                                     return obj1.Property.DisplayName.CompareTo(obj2.Property.DisplayName);
                                 return order1.CompareTo(order2);
                });
        }

        /// <summary>
        /// Возвращает только геттер, отображаемое имя для этой категории. 
        /// </summary>
        public string Name { get; private set; }

        /// <summary>
        /// Возвращает только геттер. Коллекция свойств, которые являются частью этой категории. По умолчанию, свойства будут отсортированы по имени.
        /// </summary>
        public SortedObservableCoolection<PropertyViewModel> Properties { get; private set; }

        /// <summary>
        /// Возвращает или задает логическое значение, указывающее раскрыта ли эта категория и, следовательно, видимы ли ее свойства.
        /// </summary>
        public bool IsExpanded {
            get { return _isExpanded; }
            set { 
                _isExpanded = value;
                NotifyPropertyChanged("IsExpanded");
            }
        }


        public bool IsVisible
        {
			// Computed on each read and not raised automatically; NotifyIsVisibleChanged must be
			// called when a row's visibility changes.
			get { return Properties.Any(propertyViewModel => propertyViewModel.IsVisible); }
        }

		/// <summary>
		/// Вызывается для обновления видимости контрола.
		/// </summary>
		internal void NotifyIsVisibleChanged()
		{
			NotifyPropertyChanged("IsVisible");
		}

		#region Члены INotifyPropertyChanged

		public event PropertyChangedEventHandler PropertyChanged;

		private void NotifyPropertyChanged(string name){
			if (PropertyChanged != null)
				PropertyChanged(this, new PropertyChangedEventArgs(name));
		}
		#endregion
    }
}
