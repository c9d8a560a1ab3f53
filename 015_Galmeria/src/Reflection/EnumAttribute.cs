/*
 * Attributes that carry extra data for enum types and their fields: a flat value list, old-to-new
 * value conversions and a display title.
 */
using System;

namespace Galmeria.Reflection
{
    [AttributeUsage(AttributeTargets.Enum)]
    public class EnumAttribute : Attribute
    {
        readonly object[] _values;

        public EnumAttribute(params object[] values)
        {
            // Bit test for odd length: 4 values pass and 3 throw; a null array passed explicitly
            // throws NullReferenceException here.
            if ((values.Length & 1) != 0)
            {
                throw new Exception("Размер массива должен быть четным числом");
            }
            _values = values;
        }

        /// <summary>
        /// Returns the stored array itself, so a change made by one caller is seen by every later
        /// reader.
        /// </summary>
        public object[] Vals
        {
            get { return _values; }
        }
    }

    [AttributeUsage(AttributeTargets.Enum, AllowMultiple = true)]
    public class EnumConvertAttribute : Attribute
    {
        public EnumConvertAttribute(object oldValue, object newValue)
        {
            // Each cast throws InvalidCastException when its argument is not an enum value;
            // several conversions may sit on one enum.
            OldValue = (Enum)oldValue;
            NewValue = (Enum)newValue;
        }

        /// <summary>
        /// Старое значение красивого отображения enum в объект
        /// </summary>
        public Enum OldValue { get; set; }

        /// <summary>
        /// Новое значение красивого отображения enum в объект
        /// </summary>
        public Enum NewValue { get; set; }
    }

    [AttributeUsage(AttributeTargets.Field, AllowMultiple = false)]
    public class EnumValueAttribute : Attribute
    {
        public EnumValueAttribute(string title)
        {
            Title = title;
        }

        public string Title { get; set; }
    }
}
