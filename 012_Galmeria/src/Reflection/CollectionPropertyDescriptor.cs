/*
 * Exposes a collection-valued item property to a property grid. GetValue reads the list through
 * the item property and wraps it in a CollectionTypeDescriptor, taking the element type from the
 * property's ReferenceType, and keeps that wrapper for the Collection property. The nested
 * converter shows the value as a summary string and, by delegating to an
 * ExpandableObjectConverter, lets the grid expand it. A read-only descriptor gets a VoidEditor
 * instead of the inherited editor.
 */
using System;
using System.Collections;
using System.ComponentModel;

namespace Galmeria.Reflection
{
    public class CollectionPropertyDescriptor : CustomPropertyDescriptor
    {
        #region Конструкторы

        public CollectionPropertyDescriptor(IItemProperty itemProperty, bool isReadOnly) : base(itemProperty, isReadOnly)
        {
        }

        /// <summary>
        /// Protected shortcut that builds an editable descriptor by passing false for isReadOnly.
        /// </summary>
        protected CollectionPropertyDescriptor(IItemProperty itemProperty) : this(itemProperty, false) { }

        #endregion

        #region Переопределенные методы базового класса PropertyDescriptor

        public override TypeConverter Converter
        {
            get
            {
                // A new converter is created on every read of Converter, so nothing is shared
                // between reads apart from what the converter builds for itself.
                return new CustomArrayConverter();
            }
        }

        public override object GetEditor(Type editorBaseType)
        {
            // For read-only collections, VoidEditor replaces the base editor whatever
            // editorBaseType is asked for.
            if (IsReadOnly)
                return new Design.VoidEditor();
            return base.GetEditor(editorBaseType);
        }

        /// <summary>
        /// Each call rebuilds the descriptor and overwrites _Collection, so Collection reflects the
        /// component read last. The item property must implement IItemPropertyCollection, because
        /// its ReferenceType supplies the element type. A value that is not an IList reaches the
        /// descriptor as null.
        /// </summary>
        public override object GetValue(object component)
        {
            // получаем значение свойства
            var value = _itemProperty.GetValue(component as IItemObject);

            // создает дескриптор, содержащий коллекцию
            _Collection = CreateCollectionTypeDescriptor(value as IList, (_itemProperty as IItemPropertyCollection).ReferenceType);

            // возвращает дескриптор коллекции
            return _Collection;
        }

        #endregion

        #region Вспомогательные методы

        /// <summary>
        /// Создает дескриптор коллекции
        /// </summary>
        protected virtual CollectionTypeDescriptor CreateCollectionTypeDescriptor(IList itemObjects, IItemType itemType)
        {
            // создает дескриптор, содержащий коллекцию
            return new CollectionTypeDescriptor(Owner, this, itemObjects, itemType);
        }
        #endregion

        #region Реализация поддержки конвертации типа

        // класс, предоставляющий методы преобразования типов
        private class CustomArrayConverter : ArrayConverter
        {
            /// <summary>
            /// For string output it first checks the instance behind the grid row, unwrapping an
            /// ObjectTypeDescriptor, for a public property named after this one plus "Text". For a
            /// property called Items that is ItemsText, and its value is returned as is, even when
            /// null. Without such a property, a CollectionTypeDescriptor or plain IList yields its
            /// element count, for example "Кол-во: 3". Anything else falls back to ArrayConverter.
            /// </summary>
            public override object ConvertTo(ITypeDescriptorContext context, System.Globalization.CultureInfo culture, object value, Type destinationType)
            {
                if (destinationType == typeof(string))
                {
                    // получаем объект
                    var instance = context.Instance;
                    // если дескриптор
                    if (instance is ObjectTypeDescriptor)
                        // получим исходный
                        instance = (instance as ObjectTypeDescriptor).Object;
                    // получим название свойства для получения информации описывающей элемент в свойстве
                    var name = context.PropertyDescriptor.Name + "Text";
                    // получаем тип объекта
                    var type = instance.GetType();
                    // получаем описание свойства
                    var pi = type.GetProperty(name);
                    // если свойство описывается
                    if (pi != null)
                    {
                        // получаем описание свойства
                        var description = pi.GetValue(instance, null) as string;
                        // вернем текстовое описание 
                        return description;
                    }
                    // получаем ссылку на список объектов
                    var collection = value as IList;
                    // если передан дескриптор коллекции
                    if (value is CollectionTypeDescriptor)
                        // получаем коллекцию из объекта
                        collection = (value as CollectionTypeDescriptor).Collection;
                    // если получили коллекцию
                    if (collection != null)
                        // создадим стоку с кол-вом элементов в коллекции
                        return string.Format("Кол-во: {0}", collection.Count);
                    // Вернем представление по умолчанию
                    return base.ConvertTo(context, culture, value, destinationType);
                }
                // Вернем представление по умолчанию
                return base.ConvertTo(context, culture, value, destinationType);
            }

            /// <summary>
            /// String input is not parsed here; conversion is left entirely to ArrayConverter.
            /// </summary>
            public override object ConvertFrom(ITypeDescriptorContext context, System.Globalization.CultureInfo culture, object value)
            {
                return base.ConvertFrom(context, culture, value);
            }

            /// <summary>
            /// One expandable converter per CustomArrayConverter instance, used only to answer the
            /// property-listing calls below.
            /// </summary>
            readonly ExpandableObjectConverter _expandableObjectConverter = new ExpandableObjectConverter();

            /// <summary>
            /// Property listing is delegated so the grid expands the value through the properties
            /// its type descriptor reports.
            /// </summary>
            public override PropertyDescriptorCollection GetProperties(ITypeDescriptorContext context, object value, Attribute[] attributes)
            {
                // вернем расширенный список параметров
                return _expandableObjectConverter.GetProperties(context, value, attributes);
            }

            public override bool GetPropertiesSupported(ITypeDescriptorContext context)
            {
                // поддерживается выдача списка параметров
                return _expandableObjectConverter.GetPropertiesSupported(context);
            }
        }
        #endregion

        #region Поля

        // дискриптор коллекции
        CollectionTypeDescriptor _Collection = null;
        #endregion

        #region Свойства

        /// <summary>
        /// Holds the descriptor produced by the latest GetValue call; it stays null until GetValue
        /// has run.
        /// </summary>
        public CollectionTypeDescriptor Collection { get { return _Collection; } }
        #endregion
    }
}
