using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Xml;

using Galmeria.Studio.Attributes;

using Galmeria.Utils;
using Galmeria.Studio.Utils;
using Galmeria.Reflection;

namespace Galmeria.Studio

{
	/// <summary>
	/// Serializer lib for settings serialization
	/// </summary>
	/// <typeparam name="T">Type of root element</typeparam>
	public class Serializer<T> : ISettingsSerializer
		where T : class
	{
		/// <summary>
		/// Only properties that carry this attribute type are written and read; Save and Load
		/// switch it to PropertyAttribute before each call.
		/// </summary>
		private Type _serializeAttributeType = typeof (SerializeAttribute);
		
		#region Constructors

	

		#endregion Constructors

		#region Public Methods

		/// <summary>
		/// Serialize object to XML-file
		/// </summary>
		/// <param name="path">File path</param>
		/// <param name="o">Object to serialize</param>
		public void Serialize(string path, T o)
		{
			XmlWriterSettings settings = new XmlWriterSettings();
			settings.Indent = true;
			// The using block disposes the writer, which flushes the indented XML to the file even
			// when Serialize throws.
			using (XmlWriter writer = XmlWriter.Create(path, settings))
			{
				Serialize(writer, o);
			}
		}
		
		/// <summary>
		/// Serialize object to XML-writer
		/// </summary>
		/// <param name="xmlWriter">XML writer</param>
		/// <param name="o">Object to serialize</param>
		public void Serialize(XmlWriter xmlWriter, T o)
		{
			// A null writer or object writes nothing at all, not even the XML declaration.
			if (xmlWriter == null || o == null) return;
			xmlWriter.WriteStartDocument();
			// The root element takes the short type name of T, so a root class of type Settings
			// becomes <Settings>.
			WriteComplexValue(xmlWriter, o, typeof(T).Name);
			xmlWriter.WriteEndDocument();
		}


		/// <summary>
		/// Deserialize object from XML-file
		/// </summary>
		/// <param name="path">File path</param>
		/// <returns>Object obtained from XML-file</returns>
		public T Deserialize(string path)
		{
			// A missing file yields null rather than an exception, and Load treats that case as
			// "create defaults".
			if (File.Exists(path) == false) return null;
			using (XmlReader reader = XmlReader.Create(path))
			{
				return Deserialize(reader);
			}
		}

		/// <summary>
		/// Deserialize object from XML-reader
		/// </summary>
		/// <param name="xmlReader">Xml reader</param>
		/// <returns>Object obtained from XML-file</returns>
		public T Deserialize(XmlReader xmlReader)
		{
			if (xmlReader == null) return null;
			
			XmlElement root;
			try
			{
				XmlDocument doc = new XmlDocument();
				// Any parse failure, such as an empty or malformed file, is swallowed here and
				// reported as a null result.
				doc.Load(xmlReader);
				root = doc.DocumentElement;
			}
			catch (Exception)
			{
				return null;
			}
			return ReadComplexValue(root, typeof(T)) as T;
		}

		#endregion Public Methods

		#region Serialization Methods

		/// <summary>
		/// Serialize some object as complex value
		/// </summary>
		/// <param name="writer">XML writer</param>
		/// <param name="value">Object to serialize</param>
		/// <param name="elementName">Name of generated element</param>
		private void WriteComplexValue(XmlWriter writer, object value, string elementName)
		{
			writer.WriteStartElement(elementName);
			Type valueType = value.GetType();
			// Only public instance properties are visited, and fields are never written even
			// though IsSerializable can check them.
			PropertyInfo[] properties = valueType.GetProperties();
			foreach (PropertyInfo prop in properties)
			{
				if (IsSerializable(prop) == false) continue;
				object v = prop.GetValue(value, null);
				// Null values are left out, so on reading the property keeps whatever the
				// parameterless constructor set.
				if (v == null) continue;
				WriteMember(writer, prop, v, prop.PropertyType);
			}
			writer.WriteEndElement();
		}

		/// <summary>
		/// Serialize one property or field of object
		/// </summary>
		/// <param name="writer">XML writer</param>
		/// <param name="memberInfo">Property or field info</param>
		/// <param name="value">Object value</param>
		/// <param name="memberType">Type of object (from memberInfo)</param>
		private void WriteMember(XmlWriter writer, MemberInfo memberInfo, object value, Type memberType)
		{
			// Only a member whose type is exactly T is rejected; a cycle through any other type is
			// not detected here.
			if (memberType == typeof(T)) throw new Exception(string.Format("Circle reference in {0}.{1}", memberInfo.DeclaringType.Name, memberInfo.Name));
			// Interface-typed members are skipped because ReadComplexValue could not create an
			// instance of them on load.
			if (memberType.IsInterface) return;
			// A collection whose element type cannot be determined is skipped for the same reason.
			if (IsCollection(memberType) && GetElementType(memberType) == null) return;
			if (IsCollection(memberType))
			{
				WriteCollectionValue(writer, value, memberType, memberInfo.Name);
			}
			else if (IsComplex(memberType))
			{
				WriteComplexValue(writer, value, memberInfo.Name);
			}
			else
			{ // Значение примитивного типа, сериализуем вручную
				WritePrimitiveValue(writer, value, memberInfo.Name);
			}
		}

		/// <summary>
		/// Serialize some enumerable object
		/// </summary>
		/// <param name="writer">XML writer</param>
		/// <param name="value">Object to serialize</param>
		/// <param name="memberType">Enumerable object type</param>
		/// <param name="elementName">Name of generated element</param>
		private void WriteCollectionValue(XmlWriter writer, object value, Type memberType, string elementName)
		{
			writer.WriteStartElement(elementName);

			// The member type passed IsCollection, so it implements IList and this cast succeeds.
			var collection = value as IList;
			var elementType = GetElementType(memberType);
			for (int i = 0; i < collection.Count; i++)
			{
				if (IsComplex(elementType))
				{
					// Each item element is named after the declared element type, so a List<int>
					// holds <Int32> children.
					WriteComplexValue(writer, collection[i], elementType.Name);
				}
				else
				{
					WritePrimitiveValue(writer, collection[i], elementType.Name);
				}
			}

			writer.WriteEndElement();
		}

		/// <summary>
		/// Serialize some object as primitive value
		/// </summary>
		/// <param name="writer">XML writer</param>
		/// <param name="value">Object to serialize</param>
		/// <param name="elementName">Name of generated element</param>
		private void WritePrimitiveValue(XmlWriter writer, object value, string elementName)
		{
			writer.WriteStartElement(elementName);
			// Values are written with ToString, so the text follows the current culture;
			// ReadPrimitiveValue must parse it back the same way.
			writer.WriteValue(value.ToString());
			writer.WriteEndElement();
		}

		#endregion Serialization Methods
		
		#region Deserialization Methods
		
		/// <summary>
		/// This needs a public parameterless constructor on valueType, and the XML element names
		/// have to match property names exactly, including case.
		/// </summary>
		object ReadComplexValue(XmlElement root, Type valueType)
		{
			object resultObject = Activator.CreateInstance(valueType);
			PropertyInfo pi;
			object element;
			// Unknown elements and elements that fail to convert are ignored one by one, so the
			// other properties still load.
			foreach (XmlElement elem in root)
			{
				pi = valueType.GetProperty(elem.Name);
				if(pi == null) continue;
				if (IsSerializable(pi) == false) continue;
				try
				{
					element = ReadMember(elem, pi, pi.PropertyType);
					if (element != null) pi.SetValue(resultObject, element, null);
				}
				catch (Exception)
				{
				}
			}

			return resultObject;
		}
		
		/// <summary>
		/// Deserialize one property or field of object
		/// </summary>
		/// <param name="element">Xml element</param>
		/// <param name="memberInfo">Property or field info</param>
	    /// <param name="memberType">Type of object (from memberInfo)</param>
		/// <returns>Object value</returns>
		object ReadMember(XmlElement element, MemberInfo memberInfo, Type memberType)
		{
			if (IsCollection(memberType))
			{
				return ReadCollectionValue(element, memberType);
			}

			if (IsComplex(memberType))
			{
				return ReadComplexValue(element, memberType);
			}

			return ReadPrimitiveValue(element, memberType);
		}

		/// <summary>
		/// Deserialize some enumerable object
		/// </summary>
		/// <param name="element">Xml element</param>
		/// <param name="memberType">Enumerable object type</param>
		/// <returns>Object value</returns>
		object ReadCollectionValue(XmlElement element, Type memberType)
		{
			ArrayList list = new ArrayList();
			// The constructor never returns null, so this check can never succeed.
			if (list == null) return null;
			Type elementType = GetElementType(memberType);

			foreach (XmlElement node in element)
			{
				object item;
				if (IsComplex(elementType))
				{
					item = ReadComplexValue(node, elementType);
				}
				else
				{
					item = ReadPrimitiveValue(node, elementType);
				}
				// Items that fail to read as null are dropped, so the loaded list can be shorter
				// than the number of XML elements.
				if (item == null) continue;
				list.Add(item);
			}

			if (memberType.IsArray)
			{
				Array array = list.ToArray(elementType);
				return array;
			}

			// A collection type other than an array needs a public parameterless constructor so
			// its items can be refilled through IList.Add.
			ConstructorInfo ci = memberType.GetConstructor(new Type[0]);
			if (ci == null) throw new Exception(string.Format("{0} dost'n have constructor with out parameters", memberType));
			IList result = ci.Invoke(new object[0]) as IList;
			if (result == null) throw new Exception(string.Format("Cant create instance of {0}", memberType));
			foreach (var e in list)
			{
				result.Add(e);
			}

			return result;
		}

		/// <summary>
		/// Convert xml element to primitive object
		/// </summary>
		/// <param name="element">Xml element</param>
		/// <param name="valueType">Object type</param>
		/// <returns>Object value</returns>
		object ReadPrimitiveValue(XmlElement element, Type valueType)
		{
			object e = element.InnerText;
			// An enum value has to be stored under its name or number, and Enum.Parse throws on
			// any other text.
			if (valueType.IsEnum) e = Enum.Parse(valueType, e.ToString());
			if (e != null) return Utils.Converter.ToObject(e.ToString(), valueType);
			return null;
		}

		#endregion Deserialization Methods

		#region Auxiliary Methods

		/// <summary>
		/// Get collection element type
		/// </summary>
		/// <param name="curPropType">Type of collection</param>
		/// <returns>Collection element type</returns>
		private Type GetElementType(Type curPropType)
		{
			if (curPropType.IsArray && curPropType.HasElementType)
			{
				return curPropType.GetElementType();
			}

			// This takes the first generic argument only when the open generic definition itself
			// implements IList, as List<> does.
			if (curPropType.IsGenericType && typeof(IList).IsAssignableFrom(curPropType.GetGenericTypeDefinition()))
			{
				return curPropType.GetGenericArguments()[0];
			}

			// For a non-generic IList this is null, and IsComplex(null) then throws;
			// ReadComplexValue swallows that error.
			return null;
		}

		/// <summary>
		/// Verify, is type are collection (IList)
		/// </summary>
		/// <param name="type">Verifiable type</param>
		/// <returns>True, if is collection; False otherwise</returns>
		private bool IsCollection(Type type)
		{
			return typeof (IList).IsAssignableFrom(type);
		}

		/// <summary>
		/// Verify, is type are complex (non-primitive)
		/// </summary>
		/// <param name="type">Verifiable type</param>
		/// <returns>True, if is complex; False otherwise</returns>
		private bool IsComplex(Type type)
		{
			// A nullable value is written as its underlying type is.
			type = Nullable.GetUnderlyingType(type) ?? type;
			if (type == typeof(string)) return false;
			if (type.IsEnum) return false;
			// Decimal, DateTime and Guid are written as text like the primitives; other structs
			// count as complex, so they are written property by property.
			if (type == typeof(decimal) || type == typeof(DateTime) || type == typeof(Guid)) return false;
			if (type.IsClass) return true;
			if (type.IsPrimitive == false) return true;
			return false;
		}

		/// <summary>
		/// Attribute type for serialize
		/// </summary>
		public Type SerializeAttributeType
		{
			get
			{
				return _serializeAttributeType;
			}
			set
			{
				_serializeAttributeType = value;
			}
		}

		
		private bool IsSerializable(MemberInfo memberInfo)
		{
			object[] serializeAttributes = memberInfo.GetCustomAttributes(SerializeAttributeType, true);
			if (serializeAttributes.Length > 0)
			{
				// A marked field or property that cannot be written throws, rather than being
				// skipped without notice.
				if (memberInfo is FieldInfo && (memberInfo as FieldInfo).IsLiteral) throw new Exception(string.Format("Field \"{0}\" is read only", memberInfo.Name));
				if (memberInfo is PropertyInfo && (memberInfo as PropertyInfo).CanWrite == false) throw new Exception(string.Format("Property \"{0}\" is read only", memberInfo.Name));
				return true;
			}

			return false;
		}
		#endregion Auxiliary Methods

		#region ISettingsSerializer Members

		private const string PropertiesStr = "Properties";
		private const string FieldsStr = "Fields";

		/// <summary>
		/// Сохранить настройки в файле
		/// </summary>
		/// <param name="path">Путь к файлу проекта</param>
		/// <param name="settings">Сериализуемый объект</param>
		/// <param name="recordType">Тип сохраняемого объекта</param>
		public void Save(string path, List<ISettingItem> settings, Type recordType)
		{
			// Only the first item is saved; the others in the list are ignored.
			if (settings.Count == 0) return;
			SerializeAttributeType = typeof (PropertyAttribute);
			Serialize(path, settings[0] as T);
		}

		/// <summary>
		/// Загрузить настройки
		/// </summary>
		/// <param name="settings">Список загружаемых объектов</param>
		/// <param name="path">Путь к файлу проекта</param>
		/// <param name="recordType">Тип загружаемого файла</param>
		public void Load(List<ISettingItem> settings, string path, Type recordType)
		{
			try
			{
				if (File.Exists(path) == false)
				{
					// When the file is missing, the current settings are written out as its
					// initial content.
					Save(path, settings, recordType);
					return;
				}
				// The list is cleared before loading, so if Deserialize fails it ends up holding a
				// single null entry.
				settings.Clear();
				SerializeAttributeType = typeof (PropertyAttribute);
                settings.Add(Deserialize(path ) as ISettingItem);
			}
			catch (Exception)
			{}
		}
		
		#endregion
	}
}
