using System;
using System.Collections;
using System.ComponentModel;
using Galmeria.Reflection;

namespace Galmeria.Design
{
    /// <summary>
    /// Shows enum values by the titles their EnumManager holds and turns those titles back into
    /// values. The editor offers them as a closed drop-down list.
    /// </summary>
    public class EnumTypeConverter : TypeConverter
    {
        public EnumTypeConverter(Type type)
        {
            Type = type;
        }

        /// <summary>
        /// Does nothing for non-enum types or enums without a manager, so those keep their default
        /// converter. The converter TypeDescriptor then returns is given the type so that lookups
        /// use its manager.
        /// </summary>
        public static void AddConverterToType(Type type)
        {
            if (!type.IsEnum)
                return;
            if (!EnumManager.IsExistManager(type))
                return;
            // Назначаем типу конвертер перечислений
            TypeDescriptor.AddAttributes(type, new TypeConverterAttribute(typeof(EnumTypeConverter)));
            // Указываем конвертеру обслуживаемый тип
            (TypeDescriptor.GetConverter(type) as EnumTypeConverter).Type = type;
        }

        /// <summary>
        /// The enum whose manager supplies values and titles. Every conversion reads it, so it must
        /// be set first.
        /// </summary>
        private Type Type { get; set; }

        public override bool GetStandardValuesSupported(ITypeDescriptorContext context)
        {
            // Вернем флаг поддержки выбора из перечня
            return true;
        }

        /// <summary>
        /// Holds enum values in manager order, not titles. The list shows titles through ConvertTo.
        /// </summary>
        public override StandardValuesCollection GetStandardValues(ITypeDescriptorContext context)
        {
            // Создадим список значениий
            var values = new ArrayList();
            // Пройдем по всем значениям типа
            foreach (var item in EnumManager.GetEnumManager(Type).Values)
                // Добавим значения типа
                values.Add(item.Value);
            // Вернем список достуаных значений
            return new StandardValuesCollection(values);
        }

        public override bool CanConvertFrom(ITypeDescriptorContext context, Type sourceType)
        {
            // Если тип данных - строка, то вернем флаг разрешения преобразования
            if (sourceType == typeof(string))
                return true;
            return base.CanConvertFrom(context, sourceType);
        }

        public override bool CanConvertTo(ITypeDescriptorContext context, Type destinationType)
        {
            // Если тип данных - строка, то вернем флаг разрешения преобразования
            if (destinationType == typeof(string))
                return true;
            return base.CanConvertTo(context, destinationType);
        }

        /// <summary>
        /// Titles match exactly and case-sensitively, and the first equal title wins. Unmatched
        /// text falls to the base, which throws NotSupportedException.
        /// </summary>
        public override object ConvertFrom(ITypeDescriptorContext context, System.Globalization.CultureInfo culture, object value)
        {
            // Если значение типа string
            if (value.GetType() == typeof(string))
                // Пройдем по всем значениям типа
                foreach (var item in EnumManager.GetEnumManager(Type).Values)
                    // Если целевое значение равно текстовому
                    if (item.Title == value as string)
                        // Вернем значение
                        return item.Value;
            return base.ConvertFrom(context, culture, value);
        }

        /// <summary>
        /// Takes an enum value, an ObjectTypeDescriptor wrapping one, or an int. An int counts only
        /// when defined in Type and the manager has a value to take the enum type from. A failure
        /// in that step returns the base text.
        /// </summary>
        public override object ConvertTo(ITypeDescriptorContext context, System.Globalization.CultureInfo culture, object value, Type destinationType)
        {
            // Если значение определено и тип целевого объекта - строка
            if (value != null && destinationType == typeof(string))
            {
                // Создадим объект преобразования
                var enumObject = (value is ObjectTypeDescriptor ? ((value as ObjectTypeDescriptor).ItemObject as ReflectionItemObject).Object : value) as System.Enum;
                // Если объект числовый
                if (enumObject == null && value.GetType() == typeof(int))
                {
                    // Если соответствующий менеджер существует
                    if (EnumManager.GetEnumManager(Type).Values.Count > 0)
                        try
                        {
                            // Возьмем первый объект
                            var item = EnumManager.GetEnumManager(Type).Values[0];
                            // Если есть такое значение
                            if (Enum.IsDefined(Type, value))
                                // Создадим объект
                                enumObject = Enum.Parse(item.Value.GetType(), Enum.GetName(item.Value.GetType(), value)) as Enum;
                        }
                        catch
                        {
                            // В случае ошибки вернем базовый
                            return base.ConvertTo(context, culture, value, destinationType);
                        }
                }
                // Если объект создался
                if (enumObject != null)
                    // Пройдем по всем значениям типа
                    foreach (var item in EnumManager.GetEnumManager(Type).Values)
                        // Если целевое значение равно текстовому
                        if (item.Value.Equals(enumObject))
                            // Вернем значение
                            return item.Title;
            }
            // Values without a title in the manager end up here, as the base text.
            return base.ConvertTo(context, culture, value, destinationType);
        }

        /// <summary>
        /// Only listed values are accepted, never free text.
        /// </summary>
        public override bool GetStandardValuesExclusive(System.ComponentModel.ITypeDescriptorContext context)
        {
            return true;
        }
    }
}
