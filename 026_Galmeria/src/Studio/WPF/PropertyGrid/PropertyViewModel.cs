using System;
using System.ComponentModel;
using System.Threading;
using System.Windows;
using System.Windows.Input;
using Galmeria.Utils;
using Galmeria.Studio.PropertyGrid.Merge;
using Galmeria.Wpf.WeekEventManagers;
using System.Collections.ObjectModel;
using PropertyDescriptor = System.ComponentModel.PropertyDescriptor;

namespace Galmeria.Studio.WPF.PropertyGrid {
	/// <summary>
	/// A view model for a single property in the VirtualizedPropertyGrid.
	/// </summary>
	public class PropertyViewModel : INotifyPropertyChanged, IWeakEventListener{
		/// <summary>
		/// One command object shared by every property row; editors bind to it through
		/// EditValueCommand.
		/// </summary>
		private static readonly RoutedCommand _editValueCommand = new RoutedCommand();

		/// <summary>
		/// A context used by the .NET type converter mechanism to provide editing context information. 
		/// </summary>
		private class TypeDescriptorContext : ITypeDescriptorContext {
		    /// <summary>
		    /// Gives type converters the property descriptor and an instance. It offers no services
		    /// or container, and change notifications are accepted and ignored.
		    /// </summary>
		    private readonly PropertyViewModel _property;
		    public TypeDescriptorContext(PropertyViewModel property) {
		        _property = property;
		    }

		    #region ITypeDescriptorContext Members

		    public object GetService(Type serviceType) {
		        return null;
		    }

		    public bool OnComponentChanging() {
		        return true;
		    }

		    public void OnComponentChanged() {
		    }

		    public IContainer Container{
		        get { return null; }
		    }

		    public object Instance {
		        // An ImageSource value is passed to converters as itself; any other value gets the
		        // owning type descriptor instead of the property owner.
		        get { return _property.NotConvertedValue is System.Windows.Media.ImageSource ? _property.NotConvertedValue : _property.CustomTypeDescriptor; }
		    }

		    public PropertyDescriptor PropertyDescriptor {
		        get {return _property.Property;}
		    }

		    #endregion
		}

        #region Конструкторы
		private PropertyViewModel(PropertyDescriptor property, PropertyViewModel parent, ICustomTypeDescriptor typeDescriptor, EditorManager editorManager):this(editorManager) {
			Parent = parent;
			// Root properties are level 0, and each nested level adds one.
			Level = parent == null ? 0 : parent.Level + 1;
			
            // Parent and Level must be set before Load, because Load rebuilds children and that
            // reads Parent.IsExpanded.
            Load(typeDescriptor, property);
		}

        /// <summary>
        /// Set by the editor (ComboBoxEditor) while the user edits the value in place.
        /// </summary>
        public bool EditActive { get; set; }

        public PropertyViewModel(EditorManager editorManager) {
            EditorManager = editorManager;
            DiagnosticsService.AddRef(this, typeof(PropertyViewModel));
            // Children must exist before any Load call, since Load clears and refills it.
            Children = new ObservableCollection<PropertyViewModel>();
        }
        #endregion
        #region События
        private EventHandler _instanceValueChanged;

        /// <summary>
        ///   Вызывается при изменении значения свойства в самом объекте.
        /// </summary>
        public event EventHandler InstanceValueChanged{
            add{
                EventHandler handler = _instanceValueChanged;
                EventHandler handler2;
                // Lock-free subscribe: the swap is retried until no other thread changed the
                // delegate between the read and the exchange, so concurrent subscriptions are not
                // lost.
                do{
                    handler2 = handler;
                    EventHandler value2 = (EventHandler) Delegate.Combine(handler2, value);
                    handler = Interlocked.CompareExchange(ref _instanceValueChanged, value2, handler2);
                } while (handler != handler2);
            }
            remove{
                EventHandler handler = _instanceValueChanged;
                EventHandler handler2;
                // Same retry loop for unsubscribe.
                do{
                    handler2 = handler;
                    EventHandler value2 = (EventHandler) Delegate.Remove(handler2, value);
                    handler = Interlocked.CompareExchange(ref _instanceValueChanged, value2, handler2);
                } while (handler != handler2);
            }
        }

        /// <summary>
        ///   Вызывает событие изменения значения свойства в самом объекте. Используется для возможности отправки события из класса EditorManager.
        /// </summary>
        /// <param name="e"> Параметры. </param>
        public void InvokeInstanceValueChanged(EventArgs e){
            // The delegate is read once into a local, so an unsubscribe on another thread between
            // the check and the call cannot leave a null to invoke.
            EventHandler handler = _instanceValueChanged;
            if (handler != null){
                handler(this, e);
            }
        } 
        #endregion
        #region Свойства и методы

        private FrameworkElement _editor;
		private bool _isExpanded;
        private bool _isVisible;
		private bool _isSelected;
	    private TypeDescriptorContext _descriptorContext;

		/// <summary>
		/// Команда редактирования значения свойства.
		/// </summary>
		public static RoutedCommand EditValueCommand {
			get { return _editValueCommand; }
		}

		/// <summary>
		/// Возвращает и задает свойство, которое этот экземпляр представляет.
		/// </summary>
		public PropertyDescriptor Property { get; private set; }

		/// <summary>
		/// Возвращает геттер, а не сеттер.  Имя свойства, которое должно отображаться в пользовательском интерфейсе.
		/// </summary>
		public string Name {
			get { return Property.DisplayName; }
        }

		/// <summary>
		/// Возвращает геттер, а не сетер. Редактор, используемый для этого свойства.
		/// </summary>
		public FrameworkElement Editor {
			get { return _editor; }
			private set { _editor = value; NotifyPropertyChanged("Editor"); }
		}

		/// <summary>
		/// Возвращает или задает ссылку на родительское свойство данного свойства.
		/// </summary>
		public PropertyViewModel Parent { get; private set; }

		/// <summary>
		/// Возвращает или задает иерархический уровень, который представляет собой свойство. 
		/// </summary>
		public int Level { get; private set; }

		/// <summary>
		/// Категория, которой принадлежит данное свойство. Используется для 
		/// визуального разделения. 
		/// </summary>
		internal PropertyCategory PropertyCategory { get; set; }


        /// <summary>
        /// Вкладка, на которой будет располагаться данное свойство.
        /// </summary>
        public string PropertyTab { get; set; }

		/// <summary>
		/// Возвращает только геттер. Коллекция дочерних свойств для этого свойства.
		/// </summary>
		public ObservableCollection<PropertyViewModel> Children { get; private set; }

		/// <summary>
		/// Возвращает или задает логическое значение, указывающее раскрыто ли это свойство. 
		/// </summary>
		public bool IsExpanded {
			get { return _isExpanded; }
			set { _isExpanded = value; 
                UpdateChildren();
                NotifyPropertyChanged("IsExpanded"); }
		}

		/// <summary>
		/// Возвращает значение true, если данное свойство содержит дочерние свойства. 
		/// </summary>
		public bool HasChildren {
			get { return Children.Count > 0; }
		}

		/// <summary>
		/// Возвращает только геттер. Описание свойства отображается в пользовательском интерфейсе. Это равно null, если ничего указано.
		/// </summary>
		public object Description {
			get { return Property.Description; }
		}

		public object Tooltip {
			get {
			    // Shows the name alone when the description is empty or repeats it; otherwise
			    // "Name\nDescription", e.g. "Width\nObject width".
			    if (Name == Property.Description || string.IsNullOrEmpty(Property.Description))
			        return Name;
				return string.Format("{0}\n{1}", Name, Property.Description);
			}
		}

        /// <summary>
        /// Получает не сконвертированное значение свойства.
        /// </summary>
        public object NotConvertedValue {
            get {
                return Property.GetValue(Instance);
            }
        }
        
		/// <summary>
		/// Возвращает или задает значение данного свойства.
		/// </summary>
		public object Value{
			get {
			    object value = Property.GetValue(Instance);
			    // When the selected objects hold differing values, the merged value is returned
			    // unconverted.
			    if (IsDifferent)
			        return value;
					// используется статического конвертора для того что когда точку из X=5;Y=5 передать в строку, вернуть ее обратно и выполнить ValueFromString
					// получится X=5;Y=5;
					TypeConverter converter = TypeDescriptor.GetConverter(Property.PropertyType);
					// The property's own converter takes priority over the converter for its type.
					if (Property.Converter != null)
						converter = Property.Converter;
					if (value != null && converter != null && converter.CanConvertTo(GetDescriptorContext(), typeof (string)))
						try {
						    value = converter.ConvertTo(GetDescriptorContext(), Thread.CurrentThread.CurrentUICulture, value, typeof (string));
						} catch (Exception) {}
			    return value;
			}
			set {
			    object oldValue = Property.GetValue(Instance);
			    // An equal non-null value only refreshes the bindings. The property is not
			    // written, and InstanceValueChanged is not raised. Null never takes this shortcut.
			    if (value != null && value.Equals(oldValue)) {
			        NotifyPropertyChanged("Value");
			        NotifyPropertyChanged("ValueString");
			        return;
			    }
			    Type type = Property.PropertyType;
			    // For object-typed properties, and for null assigned to a reference type, the
			    // value is stored as given without conversion.
			    if (type == typeof (object) || (value == null && type.IsClass)) {
			        Property.SetValue(Instance, value);
			    } else {
			        TypeConverter converter = TypeDescriptor.GetConverter(Property.PropertyType);
			        if (Property.Converter != null)
			            converter = Property.Converter;
		            try {
                        object convert = value;
                        // The converter runs only for null or for types it accepts; any other
                        // value is passed on unchanged.
                        if (value == null || converter.CanConvertFrom(GetDescriptorContext(), value.GetType()))
                            convert = converter.ConvertFrom(GetDescriptorContext(), Thread.CurrentThread.CurrentUICulture, value);
                        bool isEqual = false;
                        if (Equals(convert, oldValue))
                            isEqual = true;

                        if(convert != null && oldValue != null){
                            isEqual = convert.Equals(oldValue);
                        }

                        // The property is written only when the converted value differs from the
                        // current one.
                        if (!isEqual)
                            Property.SetValue(Instance, convert);
		            } catch {
		                GalvaRio.Utils.MessageBox.Show("Введенное значение является недопустимым", "Ошибка ввода");
		            }
			    }
			    OnValueOnInstanceChanged();
			}
		}

		/// <summary>
		/// Возвращает объект, являющийся владельцем данного свойства.
		/// </summary>
		public object Instance {
			// The owner is resolved on every access, so Load must have run and Reset must not have
			// cleared the descriptor.
			get { return CustomTypeDescriptor.GetPropertyOwner(Property); }
		}

		/// <summary>
		/// Возвращает или задает строковое значение данного свойства.
		/// </summary>
		public string ValueString {
		    get {
			    if (Value != null)
			        return Value.ToString(); 
                // A null value is shown as empty text.
                return string.Empty;
		    }
		    // Text goes through the same conversion path as Value.
		    set { Value = value; }
		}

		/// <summary>
		/// Возвращает только геттер, это свойство не является доступным для записи. 
		/// </summary> 
		public bool IsEnabled
		{
			get
			{
				return !Property.IsReadOnly;
			}
		}

		/// <summary>
		/// Возвращает или задает значение, указывающее выбрано ли это свойство. 
		/// </summary>
		public bool IsSelected
		{
			get{ return _isSelected; }
			set{
				// Returning early avoids repeated notifications and a needless rebuild of
				// children.
				if (_isSelected == value) 
					return;
				_isSelected = value;
				MergePropertyDescriptor mergePropertyDescriptor = Property as MergePropertyDescriptor;
				if (mergePropertyDescriptor != null)
				{
                    // On a merged descriptor, selection controls ShowEmpty and so changes the
                    // displayed value. For that reason the full refresh runs, which also reports
                    // IsSelected.
                    mergePropertyDescriptor.ShowEmpty = IsSelected;
					OnValueChanged();
				}else
					NotifyPropertyChanged("IsSelected");
			}
		}

        /// <summary>
        /// Возвращает или задает значение, указывающее видимо ли свойство. 
        /// </summary>
        public bool IsVisible {
		    get { return _isVisible; }
			set{
				_isVisible = value;
                NotifyPropertyChanged("IsVisible");
			}
		}

        /// <summary>
        ///   Возвращает true если значения свойства в выбранных элементах отличаются.
        /// </summary>
        public bool IsDifferent
		{
			get
			{
				MergePropertyDescriptor mergePropertyDescriptor = Property as MergePropertyDescriptor;
				// Only a merged descriptor, one covering several objects, can report differing
				// values.
				return mergePropertyDescriptor != null && mergePropertyDescriptor.IsDifferent;
			}
		}

        public EditorManager EditorManager{ get; private set; }

		/// <summary>
		/// Full refresh after the descriptor or display state changes; it also rebuilds the
		/// children.
		/// </summary>
		private void OnValueChanged(){
		    NotifyPropertyChanged("Value");
			NotifyPropertyChanged("ValueString");
            NotifyPropertyChanged("IsEnabled");
            NotifyPropertyChanged("Name");
            NotifyPropertyChanged("Description");
		    NotifyPropertyChanged("IsSelected");
		    UpdateChildren();
		}
        /// <summary>
        /// Lighter refresh after the value was written. The event it raises reaches the parent
        /// through the weak listener added in UpdateChildren, so a change climbs up to the root.
        /// </summary>
        private void OnValueOnInstanceChanged(){
            NotifyPropertyChanged("Value");
            NotifyPropertyChanged("ValueString");
            NotifyPropertyChanged("IsDifferent");
            InvokeInstanceValueChanged(EventArgs.Empty);
        }
        #endregion
        #region Методы

        /// <summary>
        /// CustomTypeDescriptor and Property are assigned first because CreateEditor and
        /// OnValueChanged read them. The same instance can be loaded again with another descriptor.
        /// </summary>
        public void Load(ICustomTypeDescriptor typeDescriptor, PropertyDescriptor property, bool useCacheEditor = true){
            CustomTypeDescriptor = typeDescriptor;
            Property = property;
            Editor = EditorManager.CreateEditor(Property, this, useCacheEditor);
            OnValueChanged();
            NotifyPropertyChanged("IsEnabled");
        }

        /// <summary>
        /// After Reset, members that read Property or Instance need a new Load before use.
        /// </summary>
        public void Reset(){
            CustomTypeDescriptor = null;
            Property = null;
            Editor = null;
        }

        /// <summary>
        ///   Геттер. Задает кастомный дискриптор объекта, используемый для получения данных.
        /// </summary>
		public ICustomTypeDescriptor CustomTypeDescriptor { get; set; } 

		private void PropertyValueChanged(object sender, EventArgs e) {

			OnValueChanged();
		}

		private void UpdateChildren() {
            // Old child view models are always discarded; each rebuild creates new ones.
            Children.Clear();
		    // Children are built only for a root property or when the parent is expanded. Only
		    // values implementing ICustomTypeDescriptor produce children.
		    if (Parent == null || Parent.IsExpanded)
		    {
		        object value = Property.GetValue(Instance);
		        if (value != null) {
		            ICustomTypeDescriptor typeDescriptor = value as ICustomTypeDescriptor;

		            if (typeDescriptor != null) {
		                foreach (PropertyDescriptor prop in typeDescriptor.GetProperties()) {
		                    var child = new PropertyViewModel(prop, this, typeDescriptor, EditorManager) { IsVisible = true };
                            // The parent listens through a weak event manager, so the child's
                            // event does not keep the parent alive.
                            InstanceValueChangedWeakEventManager.AddListener(child, this);
		                    Children.Add(child);
		                }
		            }
		        }
		    }
		    // Raised even when nothing was built, so an emptied list updates the expander.
		    NotifyPropertyChanged("HasChildren");
		}

		public event PropertyChangedEventHandler PropertyChanged;

		private void NotifyPropertyChanged(string name) {
			if (PropertyChanged != null)
				PropertyChanged(this, new PropertyChangedEventArgs(name));
		}

		public ITypeDescriptorContext GetDescriptorContext(){
			// Created lazily once and reused for every conversion on this property.
			return _descriptorContext ?? (_descriptorContext = new TypeDescriptorContext(this));
		}

        /// <summary>
        /// Обработка событий полученных через WeakEventManager
        /// </summary>
        /// <param name="managerType">Тип менеджера</param>
        /// <param name="sender">Отправитель события</param>
        /// <param name="e">Аргументы события</param>
        /// <returns>Возвращается true если событие обработано</returns>
	    public bool ReceiveWeakEvent(Type managerType, object sender, EventArgs e)
	    {
            // Only the instance-value-changed manager is handled; false tells WPF that events from
            // other managers were not handled.
            if (managerType == typeof(InstanceValueChangedWeakEventManager))
            {
                OnValueOnInstanceChanged();
                return true;
            }
            return false;
	    }

	    #endregion
    }
}
