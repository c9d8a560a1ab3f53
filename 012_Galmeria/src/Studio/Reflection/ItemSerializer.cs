/*
 * Saving walks the tree depth-first through SaveStructure and SaveProperty; loading goes back
 * through CreateItem, LoadStructure, LoadProperty and LoadChildren. Both directions ask
 * GetItemType for a class description. That description comes from SerializableItemTypeCache or is
 * built from the class's attribute and kept in a static dictionary shared by all instances. An
 * element name is turned back into a class by the same lookup, which scans the loaded assemblies
 * when the name is unknown. Values pass through ToXmlString and FromXmlString, which have to agree
 * on the text form.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Globalization;
using System.Reflection;
using System.Xml;
using Galmeria.Reflection;
using Galmeria.Studio.Tree;
using Galmeria.Utils;

namespace Galmeria.Studio.Reflection
{
    /// <summary>
    /// Saves an item tree as XML and reads it back. An item is an element named after its
    /// SerializableItemType; each serializable property is a child element holding the value as
    /// invariant text (an item value or a list of items is written as nested item elements), and
    /// the children of a composite follow inside a "Children" element.
    /// </summary>
    public class ItemSerializer
    {
        private const string ChildrenElement = "Children";

        /// <summary>
        /// The type descriptions live in static fields, so every instance shares the same lookups.
        /// </summary>
        private static readonly ItemSerializer _serializer = new ItemSerializer();

        public static ItemSerializer Serializer
        {
            get { return _serializer; }
        }

        #region Save

        public void Save(string fileName, IItem item)
        {
            // The using block disposes the writer, which flushes the document to the file; Indent
            // only affects layout.
            using (XmlWriter writer = XmlWriter.Create(fileName, new XmlWriterSettings { Indent = true }))
            {
                Save(writer, item);
            }
        }

        public void Save(XmlWriter writer, IItem item)
        {
            SaveStructure(writer, item);
        }

        protected virtual void SaveStructure(XmlWriter writer, IItem item)
        {
            // A root item or property value whose class is not marked throws here, unlike
            // children, which NeedSaveChild filters out beforehand.
            SerializableItemType itemType = GetItemType(item.GetType());
            if (itemType == null)
                throw new ArgumentException(string.Format("Type {0} is not marked ItemSerializable.", item.GetType().FullName));

            // Properties are written in the description's order, which is sorted by name when
            // built here. They come before the Children element; loading finds them by name, so
            // order does not matter there.
            writer.WriteStartElement(itemType.Name);
            foreach (PropertyInfo property in itemType.Properties)
            {
                SaveProperty(item, writer, property);
            }

            IItemComposite composite = item as IItemComposite;
            if (composite != null)
            {
                // Every composite writes a Children element, even an empty one; LoadChildren takes
                // a missing element to mean that the children are left as they are.
                writer.WriteStartElement(ChildrenElement);
                foreach (IItem child in composite.Children)
                {
                    if (NeedSaveChild(child))
                        SaveStructure(writer, child);
                }
                writer.WriteEndElement();
            }
            writer.WriteEndElement();
        }

        /// <summary>
        /// Children whose class is not serializable are left out.
        /// </summary>
        protected virtual bool NeedSaveChild(IItem item)
        {
            return GetItemType(item.GetType()) != null;
        }

        /// <summary>
        /// A null value writes nothing, so loading leaves the property as the constructor set it.
        /// </summary>
        protected virtual void SaveProperty(object item, XmlWriter writer, PropertyInfo prop)
        {
            object value = prop.GetValue(item, null);
            if (value == null)
                return;

            writer.WriteStartElement(prop.Name);
            // An item value nests its own element inside the property element. A list writes one
            // element per item entry and skips entries that are not items.
            if (value is IItem)
            {
                SaveStructure(writer, (IItem)value);
            }
            else if (value is IList && !(value is string))
            {
                foreach (object element in (IList)value)
                {
                    if (element is IItem)
                        SaveStructure(writer, (IItem)element);
                }
            }
            else
            {
                // Any other value becomes text through ToXmlString, and FromXmlString must read
                // the same form back.
                writer.WriteString(ToXmlString(value));
            }
            writer.WriteEndElement();
        }

        #endregion

        #region Load

        /// <summary>
        /// Creates the item named by the root element and fills it; null when the file is absent
        /// (its callers then make fresh settings) or no serializable class has that name.
        /// </summary>
        public IItem Load(string fileName)
        {
            if (!System.IO.File.Exists(fileName))
                return null;
            XmlDocument document = new XmlDocument();
            // With no resolver, external entities and DTD references named in the file are not
            // fetched.
            document.XmlResolver = null;
            document.Load(fileName);
            return CreateItem(document.DocumentElement);
        }

        /// <summary>
        /// Fills an existing item from the document's root element.
        /// </summary>
        public void Load(XmlDocument document, IItem item)
        {
            LoadStructure(document.DocumentElement, item);
        }

        protected IItem CreateItem(XmlElement element)
        {
            SerializableItemType itemType = GetItemType(element.Name);
            if (itemType == null)
                return null;
            // Passing true allows non-public parameterless constructors. The constructor runs
            // first, so its defaults are in place before the XML overwrites them.
            IItem item = (IItem)Activator.CreateInstance(itemType.Object, true);
            LoadStructure(element, item);
            return item;
        }

        protected void LoadStructure(XmlElement element, IItem item)
        {
            SerializableItemType itemType = GetItemType(item.GetType());
            if (itemType == null)
                throw new ArgumentException(string.Format("Type {0} is not marked ItemSerializable.", item.GetType().FullName));

            foreach (PropertyInfo property in itemType.Properties)
            {
                // The indexer takes the first child element with that name. When it is missing,
                // the property keeps its constructor value; this is how a null value, which was
                // written as nothing, comes back.
                XmlElement propertyElement = element[property.Name];
                if (propertyElement == null)
                    continue;
                // The attribute is handed on, but the base LoadProperty ignores it; it is there
                // for overrides.
                ItemPropertySerializableAttribute[] attributes = (ItemPropertySerializableAttribute[])property.GetCustomAttributes(typeof(ItemPropertySerializableAttribute), true);
                LoadProperty(item, propertyElement, property, attributes.Length > 0 ? attributes[0] : null);
            }

            IItemComposite composite = item as IItemComposite;
            if (composite != null)
                LoadChildren(element, composite);
        }

        protected virtual void LoadProperty(object item, XmlElement element, PropertyInfo propertyInfo, ItemPropertySerializableAttribute attribute)
        {
            Type type = propertyInfo.PropertyType;
            if (typeof(IItem).IsAssignableFrom(type))
            {
                // Only the first child element counts. If its name resolves to no class,
                // CreateItem gives null and that null is assigned.
                XmlElement itemElement = FirstElement(element);
                if (itemElement != null && propertyInfo.CanWrite)
                    propertyInfo.SetValue(item, CreateItem(itemElement), null);
            }
            else if (typeof(IList).IsAssignableFrom(type) && type != typeof(string))
            {
                // An existing list is reused, so list properties without a setter still load. A
                // new list is made only when the property has a setter, which requires a list type
                // that Activator can construct.
                IList list = (IList)propertyInfo.GetValue(item, null);
                if (list == null)
                {
                    if (!propertyInfo.CanWrite)
                        return;
                    list = (IList)Activator.CreateInstance(type);
                    propertyInfo.SetValue(item, list, null);
                }
                // Clearing drops any entries the constructor added, so the list ends up with
                // exactly the saved items whose element names resolve.
                list.Clear();
                foreach (XmlNode node in element.ChildNodes)
                {
                    XmlElement itemElement = node as XmlElement;
                    IItem listItem = itemElement == null ? null : CreateItem(itemElement);
                    if (listItem != null)
                        list.Add(listItem);
                }
            }
            else if (propertyInfo.CanWrite)
            {
                // The element's inner text is the value; for a nullable property, empty text gives
                // null.
                propertyInfo.SetValue(item, FromXmlString(element.InnerText, type), null);
            }
        }

        /// <summary>
        /// The saved children replace the serializable children the item already has (those made
        /// by its constructor); other children stay.
        /// </summary>
        protected virtual void LoadChildren(XmlElement root, IItemComposite composite)
        {
            XmlElement childrenElement = root[ChildrenElement];
            if (childrenElement == null)
                return;

            // Removal happens only when a Children element exists, so a file without one keeps the
            // constructor's children untouched.
            composite.Children.Remove(child => NeedSaveChild(child));
            foreach (XmlNode node in childrenElement.ChildNodes)
            {
                XmlElement childElement = node as XmlElement;
                if (childElement == null)
                    continue;
                SerializableItemType itemType = GetItemType(childElement.Name);
                // An element naming no known class is skipped, so the remaining children still
                // load.
                if (itemType == null)
                    continue;
                IItem child = (IItem)Activator.CreateInstance(itemType.Object, true);
                // Unlike in CreateItem, the child joins the collection before its properties and
                // children are loaded.
                composite.Children.Add(child);
                LoadStructure(childElement, child);
            }
        }

        private static XmlElement FirstElement(XmlElement element)
        {
            foreach (XmlNode node in element.ChildNodes)
            {
                if (node is XmlElement)
                    return (XmlElement)node;
            }
            return null;
        }

        #endregion

        #region Types and values

        /// <summary>
        /// Classes read before any reflection pass registered them; kept apart from
        /// SerializableItemTypeCache so that a later pass can still add them there.
        /// </summary>
        private static readonly Dictionary<Type, SerializableItemType> _ownTypes = new Dictionary<Type, SerializableItemType>();

        /// <summary>
        /// The description registered by the reflection pass (ItemReflectorBuilder), else one built
        /// from the class's own ItemSerializable attribute (name, text, sorted properties); null for
        /// classes without it.
        /// </summary>
        protected static SerializableItemType GetItemType(Type type)
        {
            // A registered description takes priority over a description built from the type and
            // already kept in _ownTypes.
            SerializableItemType itemType = SerializableItemTypeCache.GetKitItemType(type);
            if (itemType != null)
                return itemType;
            // The attribute read and the build both happen under the lock, so concurrent lookups
            // describe each type only once.
            lock (_ownTypes)
            {
                if (_ownTypes.TryGetValue(type, out itemType))
                    return itemType;
                // inherit is false, so a subclass of a marked class is only serializable if it
                // carries the attribute itself; this matches Inherited = false on the attribute.
                var attributes = (ItemSerializableAttribute[])type.GetCustomAttributes(typeof(ItemSerializableAttribute), false);
                if (attributes.Length == 0)
                    return null;

                itemType = new SerializableItemType { Object = type, Image = attributes[0].Icon };
                itemType.Name = ResourceExtractor.ExtractString(attributes[0].Name);
                // With no name given, the element is named after the type, e.g.
                // "PatternStructureItem".
                if (string.IsNullOrEmpty(itemType.Name))
                    itemType.Name = type.Name;
                itemType.Text = ResourceExtractor.ExtractString(attributes[0].Text);
                if (string.IsNullOrEmpty(itemType.Text))
                    itemType.Text = itemType.Name;
                foreach (PropertyInfo property in type.GetProperties())
                {
                    if (property.GetCustomAttributes(typeof(ItemPropertySerializableAttribute), false).Length > 0)
                        itemType.Properties.Add(property);
                }
                // Sorting gives saved files a fixed element order, e.g. "Image" before "Text",
                // whatever order reflection returns.
                itemType.Properties.Sort((p1, p2) => p1.Name.CompareTo(p2.Name));
                _ownTypes.Add(type, itemType);
                return itemType;
            }
        }

        /// <summary>
        /// Looks the element name up among the known classes; on a miss the loaded assemblies are
        /// scanned for serializable classes not yet known.
        /// </summary>
        protected static SerializableItemType GetItemType(string name)
        {
            SerializableItemType itemType = SerializableItemTypeCache.GetKitItemType(name) ?? FindOwnType(name);
            if (itemType != null)
                return itemType;

            // Every concrete class is passed to GetItemType(Type), which stores each marked class
            // in _ownTypes. A name that stays unknown repeats this full scan on every lookup.
            foreach (Assembly assembly in AppDomain.CurrentDomain.GetAssemblies())
            {
                Type[] types;
                try
                {
                    types = assembly.GetTypes();
                }
                catch (ReflectionTypeLoadException ex)
                {
                    // The exception still provides the types that did load; those that failed are
                    // null entries, hence the null check below.
                    types = ex.Types;
                }
                foreach (Type type in types)
                {
                    if (type != null && type.IsClass && !type.IsAbstract)
                        GetItemType(type);
                }
            }
            return SerializableItemTypeCache.GetKitItemType(name) ?? FindOwnType(name);
        }

        /// <summary>
        /// Linear search by name; if two classes share a name, whichever the dictionary yields
        /// first is returned.
        /// </summary>
        private static SerializableItemType FindOwnType(string name)
        {
            lock (_ownTypes)
            {
                foreach (SerializableItemType itemType in _ownTypes.Values)
                {
                    if (itemType.Name == name)
                        return itemType;
                }
            }
            return null;
        }

        protected static string ToXmlString(object value)
        {
            // A CwColor is saved as the integer from ToArgb, in invariant digits, and is read back
            // through int.Parse and ConvertIntToColor.
            if (value is CwColor)
                return ((CwColor)value).ToArgb().ToString(CultureInfo.InvariantCulture);
            // Enums are written by member name, which Enum.Parse in FromXmlString reads back.
            if (value is Enum)
                return value.ToString();
            // The invariant culture keeps the text the same on every machine, e.g. 1.5 is written
            // "1.5" and never "1,5".
            if (value is IConvertible)
                return Convert.ToString(value, CultureInfo.InvariantCulture);
            // Other types go through their TypeDescriptor converter, the same one that
            // FromXmlString uses.
            return TypeDescriptor.GetConverter(value).ConvertToInvariantString(value);
        }

        protected static object FromXmlString(string text, Type type)
        {
            // For a Nullable<T> property, empty text means null; any other text is parsed as T.
            Type underlying = Nullable.GetUnderlyingType(type);
            if (underlying != null)
            {
                if (string.IsNullOrEmpty(text))
                    return null;
                type = underlying;
            }
            if (type == typeof(string))
                return text;
            if (type == typeof(CwColor))
                return CwColor.ConvertIntToColor(int.Parse(text, CultureInfo.InvariantCulture));
            if (type.IsEnum)
                return Enum.Parse(type, text);
            // ChangeType with the invariant culture mirrors Convert.ToString in ToXmlString.
            if (typeof(IConvertible).IsAssignableFrom(type))
                return Convert.ChangeType(text, type, CultureInfo.InvariantCulture);
            return TypeDescriptor.GetConverter(type).ConvertFromInvariantString(text);
        }

        #endregion
    }
}
