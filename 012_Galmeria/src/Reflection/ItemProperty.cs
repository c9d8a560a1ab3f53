namespace Galmeria.Reflection
{
    using System;
    using System.ComponentModel;
    using Studio.Tree;

    ///<summary>
    /// Интерфейс IItemProperty 
    ///</summary>
    public abstract class ItemProperty : ItemComposite, IItemProperty
    {
        private TypeConverter _typeConverter;

        ///<summary>
        /// Метод для получения calue
        ///</summary>
        public abstract object GetValue(IItemObject owner);

        ///<summary>
        /// Метод для задани calue
        ///</summary>
        public abstract void SetValue(IItemObject owner, object value);

        ///<summary>
        /// Возвращает значение аттрибута свойстваъ
        ///</summary>
        public virtual object GetPropertyValue(object obj)
        {
            return null;
        }
        ///<summary>
        /// Задает значение для аттрибута свойства
        ///</summary>
        public virtual void SetPropertyValue(object obj, object value)
        {

        }
        ///<summary>
        /// Метод для получения типа свойства
        ///</summary>
        public virtual Type GetPropertyType()
        {
            return null;
        }

        ///<summary>
        /// метод для получения инстанции
        ///</summary>
        public virtual object CreateInstance()
        {
            return null;
        }
        ///<summary>
        /// Свойство для редактирования 
        ///</summary>
        public virtual object Editor
        {
            get
            {
                if (EditorType != null)
                {
                    // An explicit EditorType wins; a new editor instance is created on every read.
                    return Activator.CreateInstance(EditorType);
                }
                // Otherwise the editor registered for the property type is looked up for WPF
                // FrameworkElement editors.
                return TypeDescriptor.GetEditor(PropertyType, typeof(System.Windows.FrameworkElement));
            }
        }
        /// <summary>
        /// Cвойство для задания/получения Конверовать
        /// </summary>
        public virtual TypeConverter TypeConverter
        {
            // An explicitly set converter overrides the one derived from PropertyType.
            get { return _typeConverter != null ? _typeConverter : ReflectionUtils.GetConvertor(PropertyType); }
            set { _typeConverter = value; }
        }

        /// <summary>
        /// Cвойство для задания/получения типа свойства
        /// </summary>
        public virtual Type PropertyType
        {
            // The base returns null, so the editor and converter lookups depend on subclasses
            // overriding this.
            get { return null; }
        }

        /// <summary>
        /// Аттрибуты структуры ItemProperty
        /// </summary>
        public virtual object[] GetCustomAttributes(Type attributeType, bool inherit)
        {
            return new object[0];
        }
        /// <summary>
        /// Аттрибуты структуры ItemProperty
        /// </summary>
        public virtual object[] GetCustomAttributes(bool inherit)
        {
            return new object[0];
        }

        public bool HasResetMenuItem { get; set; }

        private bool _isReadOnly;
        /// <summary>
        /// Cвойство задания типа доступа к ячейке свойства
        /// </summary>
        public virtual bool IsReadOnly
        {
            get
            {
                return _isReadOnly;
            }
            set { _isReadOnly = value; }
        }
        /// <summary>
        /// Properties are visible unless hidden explicitly.
        /// </summary>
        private bool _visible = true;
        ///<summary>
        /// Cвойство задания/получения видимости свойства
        ///</summary>
        public virtual bool Visible
        {
            get { return _visible; }
            set { _visible = value; }
        }

        ///<summary>
        /// Метод копирования, наследуется от ItemComposite
        ///</summary>
        public override IItem Copy()
        {
            // The base copy does not carry these settings, so each one is copied here; a new
            // setting must be added here too or copies lose it.
            var item = (ItemProperty)base.Copy();

            item.EditorType = this.EditorType;
            // This copies the resolved converter, so a converter derived from the type is fixed on
            // the copy as an explicit value.
            item.TypeConverter = this.TypeConverter;
            item.IsReadOnly = this.IsReadOnly;
            item.Visible = this.Visible;
            item.IsEditableInGroup = this.IsEditableInGroup;
            item.DynamicCategoryProp = this.DynamicCategoryProp;
            item.DynamicPropertyCategory = this.DynamicPropertyCategory;
            item.DynamicPropertyText = this.DynamicPropertyText;
            item.DynamicReadOnly = this.DynamicReadOnly;
            item.DynamicReadOnlyProp = this.DynamicReadOnlyProp;
            item.HasResetMenuItem = this.HasResetMenuItem;
            return item;
        }

        public bool DynamicPropertyText { get; set; }
        public bool DynamicPropertyCategory { get; set; }
        public string DynamicCategoryProp { get; set; }

        public bool DynamicReadOnly { get; set; }
        public string DynamicReadOnlyProp { get; set; }

        ///<summary>
        /// Cвойство задания/получения возможности редактирования в группе
        ///</summary>
        public bool IsEditableInGroup { get; set; }

        ///<summary>
        /// Свойство задания/получения типа редактора
        ///</summary>
        public Type EditorType { get; set; }

        ///<summary>
        /// Cвойство получает/задает имя свойства.
        ///</summary>
        public virtual string PropertyName
        {
            // Defaults to the tree item's Name.
            get { return Name; }
        }

        /// <summary>
        /// Интерфейс задания иконки к свойству
        /// </summary>
        public IPropertyImageProvider PropertyImageProvider { get; set; }
    }
}
