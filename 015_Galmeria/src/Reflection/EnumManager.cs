using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace Galmeria.Reflection
{
    /// <summary>
    /// Менеджер перечислений
    /// </summary>
    public class EnumManager
    {
        #region From source
        /// <summary>
        /// One manager per enum type, built on first request and kept for the lifetime of the
        /// process.
        /// </summary>
        private static readonly Dictionary<Type, EnumManager> _managers = new Dictionary<Type, EnumManager>();

        private readonly List<EnumItem> _list = new List<EnumItem>();

        /// <summary>
        /// Закрытый конструктор 
        /// </summary>
        /// <param name="enumType"></param>
        private EnumManager(Type enumType)
        {
            // 1 этап: обрабатываем описание перечисления сразу всего
            Object[] customAttributes = enumType.GetCustomAttributes(typeof(EnumAttribute), true);
            // Only the first EnumAttribute is read; its Vals are taken as value, title pairs, so
            // index i is a value and i + 1 its title.
            if (customAttributes.Length > 0)
            {
                EnumAttribute enumAtt = customAttributes[0] as EnumAttribute;
                // Размер массива всегда должен быть чётным числом 
                for (int i = 0; i < enumAtt.Vals.Length; i += 2)
                {
                    Enum item = enumAtt.Vals[i] as Enum;
                    string title = enumAtt.Vals[i + 1] as string;
                    _list.Add(new EnumItem(item, title));
                }
            }
            
            // 2 этап: обрабатываем значения, которые описаны в виде атрибутов для каждого конкретного значения
            FieldInfo[] infos = enumType.GetFields(BindingFlags.Public | BindingFlags.Static);
            foreach (FieldInfo info in infos)
            {
                var atts = info.GetCustomAttributes(typeof(EnumValueAttribute), false);
                if (atts.Length == 0)
                    continue;
                
                var item = info.GetValue(null);
                // A value that already got a title from the type-level attribute keeps it, and its
                // field attribute is ignored.
                var findedItem = GetEnumItem(item);
                if (findedItem == null)
                {
                    var att = (EnumValueAttribute)atts[0];
                    // FieldInfo is set only for items added here, so GetAttribute has a field to
                    // read only for these items.
                    this.Values.Add(new EnumItem((Enum)item, att.Title) {FieldInfo = info});
                }
            }
        }

        /// <summary>
        /// Регистрация и получение Менеджера Перечислений
        /// </summary>
        /// <param name="enumType">Тип перечисления, данные которого хранятся в менеджере</param>
        /// <returns></returns>
        public static EnumManager GetEnumManager(Type enumType)
        {
            EnumManager  retVal;
            if (_managers.ContainsKey(enumType))
            {
                retVal = _managers[enumType];
            }
            else
            {
                retVal = new EnumManager(enumType);
                _managers.Add(enumType, retVal);
            }
            return retVal;
        }

        /// <summary>
        /// Пытаемся получить менеджер перечислений по типу, если возможно.
        /// </summary>
        /// <param name="type">Тип перечисления</param>
        /// <returns>true - найден</returns>
        public static bool IsExistManager(Type type)
        {
            if (_managers.ContainsKey(type))
                return true;

            // Если он ещё не был создан, проверяем, есть ли атрибут с описанием перечисления
            object[] customAttributes = type.GetCustomAttributes(typeof(EnumAttribute), true);

            // Creating the manager is a side effect here, so later calls are answered from the
            // cache.
            return customAttributes.Length > 0 && GetEnumManager(type) != null;
        }

        public EnumItem GetEnumItem(Object obj)
        {
            // object.Equals needs the same boxed enum type, so a plain int with the same number
            // never matches.
            return _list.FirstOrDefault(item => Equals(item.Value, obj));
        }


        /// <summary>
        /// Список описаний перечисления
        /// </summary>
        public List<EnumItem> Values
        {
            get
            {
                return _list;
            }
        }
        #endregion
        #region Static Методы обращения к перечислениям из кода

        /// <summary>
        /// Пытаемся по параметрам получить строковое представление элемента перечисления
        /// </summary>
        /// <param name="type">Тип перечисления</param>
        /// <param name="val">Значение элемента перечисления</param>
        /// <param name="returnEmptyString"></param>
        /// <returns>Строковое представление или, если представление не найдено, текстовое значение перечисления, либо пустую строку (String.Empty))</returns>
        public static string GetStringValue(Type type, object val, bool returnEmptyString)
        {
            // Non-enum types get an empty string, even when returnEmptyString is false.
            if (!type.IsEnum) return String.Empty;

            EnumManager manager = GetEnumManager(type);
            foreach (EnumItem item in manager.Values)
                if (item.Value.Equals(val))
                    return item.Title;

            // With returnEmptyString false an untitled value falls back to its enum name, e.g.
            // "Left".
            return returnEmptyString ? "" : val.ToString();
        }

        /// <summary>
        /// Пытаемся по параметрам получить строковое представление элемента перечисления
        /// </summary>
        /// <param name="type">Тип перечисления</param>
        /// <param name="val">Значение элемента перечисления</param>
        /// <returns>Строковое представление или, если представление не найдено, текстовое значение перечисления, либо пустую строку (String.Empty))</returns>
        public static string GetStringValue(Type type, object val)
        {
            return GetStringValue(type, val, true);
        }

        /// <summary>
        /// Пытаемся по параметрам получить строковое представление элемента перечисления
        /// </summary>
        /// <param name="val">Значение элемента перечисления</param>
        /// <typeparam name="T">Тип значения элемента перечисления, наследуемый от Enum</typeparam>
        /// <returns>Строковое представление или, если представление не найдено, текстовое значение перечисления, либо пустую строку (String.Empty))</returns>
        public static string GetStringValue<T>(T val)
        {
            return GetStringValue(typeof(T), val, true);
        }

        /// <summary>
        /// Пытаемся по параметрам получить элемент перечисления, основываясь на его строковом представлении
        /// </summary>
        /// <param name="type">Тип перечисления</param>
        /// <param name="val">Строковое представление элемента перечисления</param>
        /// <returns>Элемент перечисления. null, если элемент не найден.</returns>
        public static Enum GetValueForString(Type type, string val)
        {
            // Non-enum types give null, as does a title that is not found.
            if (!type.IsEnum) return null;

            EnumManager manager = GetEnumManager(type);
            foreach (EnumItem item in manager.Values)
                if (item.Title == val)
                    return item.Value;

            return null;
        }

        /// <summary>
        /// Надо ли пересохранять старое выражение Enum на новое
        /// </summary>
        /// <param name="type">Тип Enum</param>
        /// <returns>true - надо переконвертировать Enum</returns>
        public static bool NeedConvertEnumValue(Type type)
        {
            List<EnumConvertAttribute> attributes;
            return TryGetEnumConverters(type, out attributes);
        }

        /// <summary>
        /// Получить новое значение для перечисления
        /// </summary>
        /// <param name="type">Тип данных перечисления</param>
        /// <param name="oldValue">Старое значение перечисления</param>
        /// <returns>Новое значение </returns>
        public static Enum GetEnumNewValue(Type type, Enum oldValue)
        {
            List<EnumConvertAttribute> attributes;
            if (TryGetEnumConverters(type, out attributes))
            {
                foreach (EnumConvertAttribute attribute in attributes)
                {
                    // The first converter whose OldValue matches wins; an unmatched value is
                    // returned unchanged.
                    if (attribute.OldValue.Equals(oldValue))
                    {
                        return attribute.NewValue;
                    }
                }
            }
            return oldValue;
        }

        private static readonly Dictionary<Type, List<EnumConvertAttribute>> _enumConverts = new Dictionary<Type, List<EnumConvertAttribute>>();

        /// <summary>
        /// Попробывать получить конверторы Atts с новыми значениями для перечисления
        /// </summary>
        /// <param name="type">Тип перечисления</param>
        /// <param name="attributes">Из данного перечисления будут прочитаны атрибуты <see cref="EnumConvertAttribute"/></param>
        /// <returns>true - конверторы получены для Enum</returns>
        public static bool TryGetEnumConverters(Type type, out List<EnumConvertAttribute> attributes)
        {
            // Only types that have converters are cached; a type without them is reflected again
            // on every call.
            if (_enumConverts.TryGetValue(type, out attributes)) return true;

            var atts = type.GetCustomAttributes(typeof (EnumConvertAttribute), true) as EnumConvertAttribute[];
            // Returns false with attributes left null when the type declares no
            // EnumConvertAttribute.
            if (atts.Length == 0)
            {
                return false;
            }
            attributes = new List<EnumConvertAttribute>();
            attributes.AddRange(atts);

            _enumConverts.Add(type, attributes);
            return true;
        }

        /// <summary>
        /// Получить все старые значения перечисления, которые могут присутствовать в визуальных формах
        /// </summary>
        /// <param name="type">Тип перечисления</param>
        /// <returns>Набор старых значения perечислений</returns>
        public static List<Enum> GetEnumOldValues(Type type)
        {
            var retVal = new List<Enum>();
            List<EnumConvertAttribute> attributes;
            // Attributes stays null when the type has no converters, giving an empty list.
            TryGetEnumConverters(type, out attributes);
            if (attributes != null)
            {
                foreach (EnumConvertAttribute attribute in attributes)
                {
                    retVal.Add(attribute.OldValue);
                }
            }
            return retVal;
        }
        #endregion
        /// <summary>
        /// Запись об элементе перечисления, а также его значении для отображения 
        /// </summary>
        public class EnumItem
        {
            public EnumItem()
            {
                Title = String.Empty;
            }

            public EnumItem(Enum value, String title)
            {
                Value = value;
                Title = title;
            }


            /// <summary>
            /// Значение элемента перечисления
            /// </summary>
            public Enum Value { get; set; }

            /// <summary>
            /// Название/описание для пердставления элемента перечисления
            /// </summary>
            public string Title { get; set; }

            internal FieldInfo FieldInfo { get; set; }
            public object[] GetAttribute(Type attrType)
            {
                return FieldInfo == null ? (object[])Array.CreateInstance(attrType, 0) : FieldInfo.GetCustomAttributes(attrType, false);
            }

            public override string ToString()
            {
                return Title;
            }
        }
    }
} 
