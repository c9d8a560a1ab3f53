/*
 * Keeps a process-wide registry of named schemas, and for each schema, the table descriptions
 * found by reflection. A schema is created once per name through Create. Its Assemblies,
 * TableAttributes and FieldAttributes lists must be filled before BuildSchema runs, because the
 * scan reads all three. Each type carrying one of the table attributes becomes a DocSchemaTable
 * built from the field attributes, and tables are later found by name or by type.
 */
using System;
using System.Collections.Generic;
using System.Reflection;

namespace Galmeria.Studio.DocCore
{
    public class DocSchema
    {
		private readonly List<DocSchemaTable> _schemaTables = new List<DocSchemaTable>();
        private readonly List<Assembly> _assemblies = new List<Assembly>();
        private readonly List<Type> _fieldAttributes = new List<Type>();
        private readonly List<Type> _tableAttributes = new List<Type>();

        public Type DocumentItemType { get; set; }

        private DocSchema(string name)
		{
			Name = name;
		}

		/// <summary>
		/// Static list shared by every schema. Names stay unique because Create refuses a
		/// duplicate.
		/// </summary>
		private static readonly List<DocSchema> _docSchems = new List<DocSchema>();

        /// <summary>
        /// Each call scans afresh and appends, so calling it twice lists every table twice.
        /// </summary>
        public void BuildSchema()
        {
            foreach (var assembly in Assemblies)
            {
                Type[] types;
                // GetTypes throws ReflectionTypeLoadException when any type of the assembly cannot
                // load (under Mono: the types built on WPF, which is missing there); the types that did load are used.
                try
                {
                    types = assembly.GetTypes();
                }
                catch (ReflectionTypeLoadException ex)
                {
                    types = Array.FindAll(ex.Types, t => t != null);
                }
                foreach (var type in types)
                {
                    // Only the first matching attribute type in TableAttributes order, and its
                    // first instance, builds the table. Inherited attributes are not considered.
                    foreach (var att in TableAttributes)
                    {
                        var attributes = (Attribute[])type.GetCustomAttributes(att, false);
                        if (attributes.Length <= 0) continue;
                        BuildSchemaTable(type, attributes[0]);
                        break;
                    }
                }
            }
        }

		/// <summary>
		/// Every table attribute must be a DocSchemaTableAttribute. A missing PatternTableItemType
		/// defaults to PatternTableItem, and a given one must be assignable to it; otherwise the
		/// method throws.
		/// </summary>
		private void BuildSchemaTable(Type type, Attribute attribute)
		{
			var tableAttribute = attribute as DocSchemaTableAttribute;
			if (tableAttribute == null)
			{
				throw new Exception("Wrong SchemaTableAttribute");
			}
            if (tableAttribute.PatternTableItemType == null)
            {
                // Writes the default back onto the attribute instance, so later readers of
                // TableAttribute see it.
                tableAttribute.PatternTableItemType = typeof(PatternTableItem);
            }
            else if (!typeof(PatternTableItem).IsAssignableFrom(tableAttribute.PatternTableItemType))
            {
                throw new Exception("Wrong patternTableType");
            }
            
            var docSchemaTable = new DocSchemaTable { TableAttribute = tableAttribute, TableType = type };

            docSchemaTable.Build(FieldAttributes);

            _schemaTables.Add(docSchemaTable);
		}

		public List<DocSchemaTable> SchemaTables
		{
			get { return _schemaTables; }
		}

        public List<Assembly> Assemblies
        {
            get { return _assemblies; }
        }

        public List<Type> FieldAttributes
        {
            get { return _fieldAttributes; }
        }

        public List<Type> TableAttributes
		{
            get { return _tableAttributes; }
		}

		public string Name { get; private set; }

		public static DocSchema Create(string name)
		{
			var res = GetSchema(name);
			if(res != null)
			{
				throw new Exception("Schema already exists");
			}
			res = new DocSchema(name);
			_docSchems.Add(res);
			return res;
		}
		
		public static DocSchema GetSchema(string name)
		{
			foreach (var schema in _docSchems)
			{
				if(schema.Name == name)
				{
					return schema;
				}
			}
			return null;
		}

		/// <summary>
		/// Returns the first table with that name, or null.
		/// </summary>
		public DocSchemaTable GetTable(string name)
		{
			foreach (var item in SchemaTables)
			{
				if (item.Name == name) return item;
			}
			return null;
		}

		public IChildProvider ChildProvider { get; set; }

	    /// <summary>
	    /// Matches the exact reflected type, so a subclass of a table type is not found.
	    /// </summary>
	    public DocSchemaTable GetTable(Type type)
	    {
            foreach (var item in SchemaTables)
            {
                if (item.TableType == type) return item;
            }
            return null;
	    }
    }
}
