using System;
using System.Collections.Generic;
using System.Xml;

using Galmeria.Studio.Tree;

namespace Galmeria.Data
{
	/// <summary>
	/// Сохраняет модель данных в формате xml.
	/// </summary>
	class DataModelXmlSerializer
	{
		#region Constants

		const string modelTag = "model";
		const string assemblyTag = "assembly";
		const string typeTag = "type";
		const string fieldPrimTag = "primitive";
		const string fieldParentTag = "parent";
		const string fieldListTag = "list";
		const string fieldChildTag = "child";
		/// <summary>
		/// Shares the element name with child fields; on load an element without a type
		/// attribute is a file-reference field, since a child field writes its type.
		/// </summary>
		const string fieldFRefTag = "child";
		const string nameTag = "name";
		const string textTag = "text";
		const string categoryTag = "category";
		const string descTag = "desc";
		const string typeOfFieldTag = "type";
		const string errorTag = "error";
		const string enumTypeOfFieldTag = "enum";

		const string enumTag = "enum";
		const string enumValueTag = "value";

		const string fieldRefTag = "field";
		#endregion

		#region Static methods

		public static void Serialize(DataModel model, string path)
		{
			XmlWriterSettings set = new XmlWriterSettings();
			set.Indent = true;

			using (XmlWriter writer = XmlWriter.Create(path, set))
			{
				writer.WriteStartElement(modelTag);
				WriteItem(writer, model);
				// Assemblies are written after the model's own name, text, category and
				// description elements, and Deserialize expects the same nesting.
				foreach (DataAssembly ass in model.DataAssemblies)
				{
					SaveAssembly(writer, ass);
				}

				writer.WriteEndElement();
			}
		}
		/// <summary>
		/// Сохраняет сборку в XML
		/// </summary>
		static void SaveAssembly(XmlWriter writer, DataAssembly ass)
		{
			writer.WriteStartElement(assemblyTag);
			WriteItem(writer, ass);
			foreach (DataType type in ass.DataTypes)
			{
				writer.WriteStartElement(typeTag);
				WriteItem(writer, type);
				foreach (DataField field in type.DataFields)
				{
					SaveField(writer, field);
				}
				writer.WriteEndElement();
			}
			// Enums are written after types, but loading reads them first by tag, so the order in
			// the file does not matter.
			foreach (EnumItem enumItem in ass.Enums.Children)
			{
				writer.WriteStartElement(enumTag);
				WriteItem(writer, enumItem);

				foreach (EnumValueItem enumValue in enumItem.Children)
				{
					writer.WriteStartElement(enumValueTag);
					WriteItem(writer, enumValue);
					writer.WriteEndElement();
				}
				writer.WriteEndElement();
			}

			writer.WriteEndElement();
		}

		/// <summary>
		/// Записывает описание поля в XML
		/// </summary>
		static void SaveField(XmlWriter writer, DataField field)
		{
			DataFieldPrimitive fieldPrim = field as DataFieldPrimitive;
			if (fieldPrim != null)
			{
				DataFieldFileReference fieldFRef = field as DataFieldFileReference;
				if (fieldFRef != null)
				{
					writer.WriteStartElement(fieldFRefTag);
				}
				else
				{
					writer.WriteStartElement(fieldPrimTag);
					// The primitive kind is written as the enum member name and parsed back by
					// name on load.
					writer.WriteAttributeString(typeOfFieldTag, fieldPrim.TypeOfField.ToString());

					if (fieldPrim.TypeOfField == DataFieldPrimitive.PrimitiveType.Enum && fieldPrim.EnumType != null)
					{
						writer.WriteAttributeString(enumTypeOfFieldTag, fieldPrim.EnumType.Name);
					}
				}
			}
			else
			{
				DataFieldParent fieldParent = field as DataFieldParent;
				if (fieldParent != null)
				{
					writer.WriteStartElement(fieldParentTag);
					if (fieldParent.TypeOfField != null)
					{
						writer.WriteAttributeString("type", fieldParent.TypeOfField.Name);
					}
				}
				else
				{
					DataFieldList fieldList = field as DataFieldList;
					if (fieldList != null)
					{
						writer.WriteStartElement(fieldListTag);
						if (fieldList.TypeOfField != null)
						{
							writer.WriteAttributeString("type", fieldList.TypeOfField.Name);
						}
					}
					else
					{
						DataFieldChild fieldChild = field as DataFieldChild;
						if (fieldChild != null)
						{
							writer.WriteStartElement(fieldChildTag);
							if (fieldChild.TypeOfField != null)
							{
								writer.WriteAttributeString("type", fieldChild.TypeOfField.Name);
							}
							if (!string.IsNullOrEmpty(fieldChild.RelationField))
							{
								writer.WriteAttributeString(fieldRefTag, fieldChild.RelationField);
							}

						}
						else
						{
							// An unrecognised field kind is kept as an error element with its
							// runtime type name; the loader skips it.
							writer.WriteStartElement(errorTag);
							writer.WriteAttributeString(typeOfFieldTag, field.GetType().ToString());
						}
					}
				}
			}
			WriteItem(writer, field);
			writer.WriteEndElement();
		}

		/// <summary>
		/// Записывает базовые данные элемента в XML
		/// </summary>
		static void WriteItem(XmlWriter writer, IItem item)
		{
			writer.WriteElementString(nameTag, item.Name);
			writer.WriteElementString(textTag, item.Text);
			writer.WriteElementString(categoryTag, item.Category);
			writer.WriteElementString(descTag, item.Description);

		}
		/// <summary>
		/// Загружает модель из .xml
		/// </summary>
		public static void Deserialize(DataModel model, string path)
		{
			XmlDocument doc = new XmlDocument();
			// No resolver is set, so external entities and DTDs referenced by the file are not
			// fetched.
			doc.XmlResolver = null;
			doc.Load(path);

			// 1. модель должна содержаться в corresponding теге
			if (doc.DocumentElement.Name != modelTag)
				throw new XmlException("Bad format");

			// 2. загружаем все сборки
			LoadItem(doc.DocumentElement, model);
			// Only direct assembly children of the root are read; other elements are ignored.
			foreach (XmlElement elem in doc.DocumentElement.SelectNodes(assemblyTag))
				LoadAssembly(elem, model);
		}

		/// <summary>
		/// Загружает сборку из xml
		/// </summary>
		static void LoadAssembly(XmlElement elem, DataModel model)
		{
			if (elem.Name != assemblyTag)
				throw new XmlException("Bad format");

			// 1. добавляем новую сборку
			DataAssembly ass = new DataAssembly();

			LoadItem(elem, ass);

			// The assembly is attached to the model before its types load, so a type's lookups
			// through its parents can resolve.
			model.Children.Add(ass);

			// Загружаем enum типы 
			foreach (XmlElement elemType in elem.SelectNodes(enumTag))
			{
				EnumItem enumItem = LoadEnum(elemType);
				foreach (XmlElement elemEnumValue in elemType.SelectNodes(enumValueTag))
				{
					EnumValueItem enumValue = LoadEnumValue(elemEnumValue);
					enumItem.Children.Add(enumValue);
				}
				ass.Enums.Children.Add(enumItem);
			}

			// Грузим типы
			_relations = new Dictionary<DataFieldRelation, string>();
			_assembly = ass;
			foreach (XmlElement elemType in elem.SelectNodes(typeTag))
			{
				// Each parsed field is attached to its type after LoadFieldPrim runs, so the enum
				// lookup in LoadFieldPrim goes through the assembly being loaded.
				ass.Children.Add(LoadType(elemType));
			}
			
			// Завязываем relation
			foreach (var item in _relations)
				item.Key.TypeOfField = ass.DataTypes[item.Value];

			_relations = null;
			_assembly = null;
		}

		/// <summary>
		/// Создает элемент перечисление из XML
		/// </summary>

		static EnumItem LoadEnum(XmlElement elem)
		{
			EnumItem enumItem = new EnumItem();
			LoadItem(elem, enumItem);
			return enumItem;
		}

		/// <summary>
		/// Создает значение элемента перечисления из XML
		/// </summary>

		static EnumValueItem LoadEnumValue(XmlElement elem)
		{
			EnumValueItem enumValue = new EnumValueItem();
			LoadItem(elem, enumValue);
			return enumValue;
		}

		/// <summary>
		/// Создает тип данных из xml
		/// </summary>
		/// <param name="elem"></param>
		/// <returns></returns>
		static DataType LoadType(XmlElement elem)
		{
			if (elem.Name != typeTag)
				throw new XmlException("Bad format");

			// 1. создаем тип
			DataType type = new DataType();
			LoadItem(elem, type);

			// грузим информацию о полях
			foreach (XmlNode node in elem.ChildNodes)
			{
				XmlElement felem = node as XmlElement;
				if (felem != null)
				{
					DataField field = null;
					if (felem.Name == fieldPrimTag)
						field = LoadFieldPrim(felem);
					else if (felem.Name == fieldParentTag)
						field = LoadFieldParent(felem);
					else if (felem.Name == fieldListTag)
						field = LoadFieldList(felem);
					else if (felem.Name == fieldChildTag && felem.HasAttribute(typeOfFieldTag))
						field = LoadFieldChild(felem);
					else if (felem.Name == fieldFRefTag)
						field = LoadFieldFRef(felem);
					else
						continue;

					// Shared name, text, category and description are applied after the
					// kind-specific attributes.
					LoadItem(felem, field);
					type.Children.Add(field);
				}
			}

			return type;
		}
		#region Functions Load Relation

		/// <summary>
		/// Временное хранилище для relations
		/// </summary>
		static Dictionary<DataFieldRelation, string> _relations;

		/// <summary>
		/// Сборка, загружаемая в данный момент (для поиска enum типов)
		/// </summary>
		static DataAssembly _assembly;

		/// <summary>
		/// Загружает fileref поле из xml
		/// </summary>
		static DataField LoadFieldFRef(XmlElement felem)
		{
			DataFieldFileReference field = new DataFieldFileReference();
			return field;
		}

		/// <summary>
		/// Загружает child поле из xml
		/// </summary>
		static DataField LoadFieldChild(XmlElement felem)
		{
			DataFieldChild field = new DataFieldChild();
			string type = felem.GetAttribute(typeOfFieldTag);
			if (!string.IsNullOrEmpty(type)) _relations.Add(field, type);
			string relationField = felem.GetAttribute(fieldRefTag);
			if (!string.IsNullOrEmpty(type))
				field.RelationField = relationField;
			return field;
		}

		/// <summary>
		/// Загружает примитивное поле из xml
		/// </summary>
		static DataFieldPrimitive LoadFieldPrim(XmlElement elem)
		{
			DataFieldPrimitive field = new DataFieldPrimitive();
			// Any parse or lookup failure is swallowed and leaves the field at its defaults.
			try
			{
				field.TypeOfField = (DataFieldPrimitive.PrimitiveType)Enum.Parse(typeof(DataFieldPrimitive.PrimitiveType), elem.GetAttribute(typeOfFieldTag));

				if (field.TypeOfField == DataFieldPrimitive.PrimitiveType.Enum)
				{
					string enumName = elem.GetAttribute(enumTypeOfFieldTag);
					if(!string.IsNullOrEmpty(enumName))
						field.EnumType = _assembly.Enums.Children[enumName] as EnumItem;
				}
			}
			catch (Exception)
			{
			}
			return field;
		}

		/// <summary>
		/// Загружает ParentLink из xml
		/// </summary>
		static DataFieldParent LoadFieldParent(XmlElement elem)
		{
			DataFieldParent field = new DataFieldParent();
			string type = elem.GetAttribute(typeOfFieldTag);
			if (!string.IsNullOrEmpty(type)) _relations.Add(field, type);
			return field;
		}

		/// <summary>
		/// Загружает ChildCollection из xml
		/// </summary>
		static DataFieldList LoadFieldList(XmlElement elem)
		{
			DataFieldList field = new DataFieldList();
			string type = elem.GetAttribute(typeOfFieldTag);
			if (!string.IsNullOrEmpty(type)) _relations.Add(field, type);
			return field;
		}
		#endregion

		/// <summary>
		/// Загружает базовые данные об элементе из xml
		/// </summary>
		static void LoadItem(XmlElement elem, IItem item)
		{
			// Missing child elements leave the item's existing values unchanged.
			XmlNode n = elem.SelectSingleNode(nameTag);
			if (n != null) item.Name = n.InnerText;
			n = elem.SelectSingleNode(textTag);
			if (n != null) item.Text = n.InnerText;
			n = elem.SelectSingleNode(categoryTag);
			if (n != null) item.Category = n.InnerText;
			n = elem.SelectSingleNode(descTag);
			if (n != null) item.Description = n.InnerText;
		}

		#endregion
	}
}
