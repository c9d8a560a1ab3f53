using System;
using System.ComponentModel;
using Galmeria.Reflection;
using Galmeria.Studio.Tree;

namespace Galmeria.Settings
{
    /// <summary>
    /// Adapts one EnumSettingsRecord to IItemProperty so it can be edited in a property grid. Reads
    /// and writes go straight to the record, so the owner and object arguments are ignored.
    /// </summary>
    internal sealed class EnumSettingsItemProperty<T> : ItemComposite, IItemProperty
    {
        #region Fields

        private readonly EnumSettingsRecord<T> _settings;
        
        #endregion

        #region Constructors

        /// <summary>
        /// Конструктор инициалищирует класс настроек проекта прав доступа к проекту по умолчанию
        /// </summary> 
        /// <param name="settings">Запись настроек проекта</param>
        public EnumSettingsItemProperty
            (
            EnumSettingsRecord<T> settings)
        {
            // Text and Name are copied once, so later changes to the record's text are not
            // reflected.
            _settings = settings;
            Text = _settings.Text;
            Name = _settings.Name;
        }

        #endregion

        #region IItemProperty Members

        /// <summary>
        /// Свойство возвращает интерфейс образа персонального свойства
        /// </summary> 
        /// <returns>Интерфейс образа свойства</returns> 
        public IPropertyImageProvider PropertyImageProvider
        {
            get { return null; }
        }

        /// <summary>
        /// Функция создает экземпляр типа свойства
        /// </summary> 
        /// <returns>Экземпляр типа свойства</returns> 
        public object CreateInstance()
        {
            return null;
        }

        public bool HasResetMenuItem { get; set; }

        /// <summary>
        /// Свойство устанавливает и возвращает интерфейс редактора
        /// персонального свойства
        /// </summary> 
        /// <returns>Интерфейс редактора свойства</returns>
        public object Editor
        {
            get { return _settings.Editor; }
            // Setters that do nothing make these values fixed: writes to them are silently
            // discarded.
            set { }
        }

        /// <summary>
        /// Функция возвращает тип свойства
        /// </summary> 
        /// <returns>Тип свойства</returns>
        public Type GetPropertyType()
        {
            return typeof(T);
        }

        /// <summary>
        /// Функция возвращает значение свойства из переданного объекта
        /// </summary> 
        /// <param name="obj">Запрошенный объект</param>
        /// <returns>Значение свойства</returns>
        public object GetPropertyValue(object obj)
        {
            // Only GetValue and SetValue reach the record; the reflection-style accessors return
            // null or do nothing.
            return null;
        }

        /// <summary>
        /// Функция возвращает значение свойства из переданного владельца
        /// </summary> 
        /// <param name="owner">Запрошенный владелец</param>
        /// <returns>Значение свойства</returns>
        public object GetValue
            (
            IItemObject owner)
        {
            // The owner is ignored; every caller sees the same record value.
            return _settings.Value;
            
        }

        /// <summary>
        /// Процедура помещает переданное значение в свойство переданного владельца 
        /// </summary> 
        /// <param name="owner">Запрошенный владелец</param>
        /// <param name="value">Записываемое значение</param>
        public void SetValue
            (
            IItemObject owner,
            object value)
        {
            // Throws InvalidCastException unless value is already a T (or null when T is a
            // reference type); no conversion is applied.
            _settings.Value = (T)value;
        }

        /// <summary>
        /// Свойство возвращает тип персонального свойства
        /// </summary>
        /// <returns>Тип свойства</returns>
        public Type PropertyType
        {
            get { return typeof(T); }
        }

        /// <summary>
        /// Процедура помещает переданное значение в свойство переданного объекта
        /// </summary> 
        /// <param name="obj">Запрошенный объект</param>
        /// <param name="value">Записываемое значение</param>
        public void SetPropertyValue(object obj, object value)
        {
        }

        /// <summary>
        /// Свойство получает или задает конвертор типов персонального свойства
        /// </summary>
        /// <returns>Конвертор типов свойства</returns>
        public TypeConverter TypeConverter
        {
            // The converter comes from T itself, and assigning one has no effect.
            get { return TypeDescriptor.GetConverter(typeof(T)); }
            set { }
        }

        /// <summary>
        /// Функция возвращает массив аттрибутов персонального свойства по их типу
        /// </summary> 
        /// <param name="attributeType">Запрошенный тип возвращаемых
        /// аттрибутов</param>
        /// <param name="inherit">Параметр определяет нужно ли учитывать наследование типов аттрибутов</param>
        /// <returns>Массив аттрибутов свойства</returns>
        public object[] GetCustomAttributes(Type attributeType, bool inherit)
        {
            return new object[0];
        }

        /// <summary>
        /// Функция возвращает массив аттрибутов персонального свойства
        /// </summary> 
        /// <param name="inherit">Параметр определяет нужно ли учитывать наследование типов аттрибутов</param>
        /// <returns>Массив аттрибутов свойства</returns>
        public object[] GetCustomAttributes(bool inherit)
        {
            return new object[0];
        }

        /// <summary>
        /// Свойство определяет или возвращает было ли свойство измененно.Право записи
        /// </summary>
        public bool IsReadOnly
        {
            get { return false;}
            set { }
        }

        /// <summary>
        /// Свойство определяет или возвращает был ли установлен флажок отображения свойства
        /// </summary>
        public bool Visible
        {
            get { return true;}
            set { }
        }

        /// <summary>
        /// Свойство определяет или возвращает изменчив ли текст свойства.Если да,то необходимо определить событие,
        /// которое будет изменять в соответствующем свойстве текст отображаемого свойства
        /// </summary>
        public bool DynamicPropertyText
        {
            get { return false; }
            set { }
        }
        /// <summary>
        /// Свойство определяет или возвращает изменчива ли категория свойства.
        /// Если да,то необходимо определить имя свойства,из которого следует брать
        /// категорию
        /// </summary>
        public bool DynamicPropertyCategory
        {
            get { return false;}
            set { }
        }
        /// <summary>
        /// Свойство возвращает или изменяет имя свойства.Значение этого свойства
        /// является текстовой категорией для данного свойства
        /// </summary>
        public string DynamicCategoryProp
        {
            get { return string.Empty; }
            set { }
        }
        /// <summary>
        /// Свойство определяет или возвращает изменчив ли доступ свойства
        /// </summary>
        public bool DynamicReadOnly
        {
            get; set;
        }
        /// <summary>
        /// Свойство возвращает или изменяет имя свойства доступа 
        /// </summary>
        public string DynamicReadOnlyProp
        {
            get; set;
        }
        /// <summary>
        /// Свойство возвращает или изменяет право редактирование значения свойства в таблице свойств
        /// </summary>
        public bool IsEditableInGroup
        {
            get { return true;}
            set { }
        }
        /// <summary>
        /// Свойство определяет или возвращает тип используемого в составе редактора свойства объекта бизнес логики
        /// для редактирования значения свойства. Тип этого объекта должен реализовывать
        /// интерфейс IPropertyEditor (Galmeria.Window)
        /// </summary>
        public Type EditorType { get; set; }
        /// <summary>
        /// Свойство возвращает имя свойства
        /// </summary>
        public string PropertyName
        {
            // Name is the record's enum member name, which is what LoadSettings matches saved
            // values against.
            get {return Name;}
        }

        #endregion
    }
}
