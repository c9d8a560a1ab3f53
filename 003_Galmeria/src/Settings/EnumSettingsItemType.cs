/*
 * Describes enum settings records to the settings item system: names the type after the enum,
 * reports EnumSettingsRecord<T> as the record type, and offers no editor.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using Galmeria.Reflection;

namespace Galmeria.Settings
{
    /// <summary>
    /// Тип элемента настроек для записи перечисления <see cref="EnumSettingsRecord{T}"/>
    /// </summary>
    internal sealed class EnumSettingsItemType<T> : ItemType
    {
        private readonly List<IItemProperty> _itemPropertes = new List<IItemProperty>();

        public EnumSettingsItemType()
        {
            // For an enum named Color the name becomes ColorSettingsItemType.
            Name = string.Format("{0}SettingsItemType", typeof(T).Name);
        }

        public override object Editor
        {
            get
            {
                return null;
            }
            set
            {
            }
        }

        public override List<IItemProperty> ItemPropertes
        {
            get { return _itemPropertes; }
        }

        public override Type Type
        {
            get { return typeof(EnumSettingsRecord<T>); }
        }

        public override TypeConverter TypeConverter
        {
            // A new ExpandableObjectConverter on each read lets the record's properties be
            // expanded; assignments are ignored.
            get { return new ExpandableObjectConverter(); }
            set { }
        }
    }
}
