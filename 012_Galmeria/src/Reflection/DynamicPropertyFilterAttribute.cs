namespace Galmeria.Reflection
{
    using System;


    ///<summary>
    /// Наследник от класса Attribute.
    ///</summary>
    [AttributeUsage(AttributeTargets.Property, Inherited = true, AllowMultiple = true)]
    public class DynamicPropertyFilterAttribute : Attribute
    {
        /// <summary>
        /// Поля:
        /// _propertyName,
        ///_showOn
        /// </summary>
        private string _propertyName;

        /// <summary>
        /// The value that the watched property is compared with to decide visibility.
        /// </summary>
        private object _showOn;
        /// <summary>
        /// Свойство свойства PropertyName 
        /// </summary>
        public string PropertyName { get { return _propertyName; } }

        /// <summary>
        /// Свойство свойства ShowOn 
        /// </summary>
        public object ShowOn { get { return _showOn; } }

        /// <summary>
        /// Свойство для задания этого атрибута: Отрицание атрибута.
        /// </summary>
        public bool Negate { get; set; }

        /// <summary>
        /// Задаются пременные:
        /// <param name="propertyName"></param> - свойство, которое будем отслеживать
        /// <param name="value"></param> - устанавливаемое свойство
        /// </summary>
        public DynamicPropertyFilterAttribute(string propertyName, object value) : this(propertyName, value, false) { }

        /// <summary>
        /// Several values: the property is shown when the controlling value matches any of them
        /// (ShowOn then holds the array).
        /// </summary>
        public DynamicPropertyFilterAttribute(string propertyName, params string[] values)
        {
            _propertyName = propertyName;
            _showOn = values;
        }

        /// <summary>
        /// The attribute can be applied more than once to a property, one per watched property.
        /// </summary>
        public DynamicPropertyFilterAttribute(string propertyName, object value, bool negate)
        {
            _propertyName = propertyName;
            _showOn = value;
            // When Negate is true the rule is inverted, so the property shows when the value does
            // not match ShowOn.
            Negate = negate;
        }

    }
}
