// Stand-in for Autodesk Revit's RevitAPI.dll (Revit cannot run here): extensible storage kept in memory.
// Schemas live for the session (as in Revit); an entity holds its field values by name.
using System;
using System.Collections.Generic;

namespace Autodesk.Revit.DB.ExtensibleStorage
{
    public enum AccessLevel
    {
        Public,
        Vendor,
        Application
    }

    public class Schema
    {
        private static readonly Dictionary<Guid, Schema> Registered = new Dictionary<Guid, Schema>();

        internal Schema(Guid guid, string schemaName, Dictionary<string, Type> fields)
        {
            GUID = guid;
            SchemaName = schemaName;
            Fields = fields;
        }

        internal Dictionary<string, Type> Fields { get; }

        public Guid GUID { get; }
        public string SchemaName { get; }

        public static Schema Lookup(Guid guid)
        {
            lock (Registered)
            {
                return Registered.TryGetValue(guid, out var schema) ? schema : null;
            }
        }

        internal static Schema Register(Schema schema)
        {
            lock (Registered)
            {
                if (Registered.ContainsKey(schema.GUID))
                {
                    throw new ArgumentException("A schema with this GUID already exists.");
                }
                Registered[schema.GUID] = schema;
                return schema;
            }
        }
    }

    public class SchemaBuilder
    {
        private readonly Guid _guid;
        private readonly Dictionary<string, Type> _fields = new Dictionary<string, Type>();
        private string _schemaName;

        public SchemaBuilder(Guid guid)
        {
            _guid = guid;
        }

        /// <summary>
        /// The access levels and vendor id given to these setters are dropped, unlike Revit, which
        /// keeps and enforces them.
        /// </summary>
        public SchemaBuilder SetReadAccessLevel(AccessLevel readAccessLevel) => this;

        public SchemaBuilder SetWriteAccessLevel(AccessLevel writeAccessLevel) => this;

        public SchemaBuilder SetVendorId(string vendorId) => this;

        public SchemaBuilder SetSchemaName(string schemaName)
        {
            _schemaName = schemaName;
            return this;
        }

        public FieldBuilder AddSimpleField(string fieldName, Type fieldType) => AddField(fieldName, fieldType);

        public FieldBuilder AddArrayField(string fieldName, Type fieldType) => AddField(fieldName, typeof(IList<>).MakeGenericType(fieldType));

        public FieldBuilder AddMapField(string fieldName, Type keyType, Type valueType) =>
            AddField(fieldName, typeof(IDictionary<,>).MakeGenericType(keyType, valueType));

        private FieldBuilder AddField(string fieldName, Type fieldType)
        {
            _fields.Add(fieldName, fieldType);
            return new FieldBuilder();
        }

        public Schema Finish() => Schema.Register(new Schema(_guid, _schemaName, _fields));
    }

    public class FieldBuilder
    {
        public FieldBuilder SetDocumentation(string documentation) => this;

        public FieldBuilder SetUnitType(UnitType unitType) => this;
    }

    public class Entity
    {
        private readonly Dictionary<string, object> _values = new Dictionary<string, object>();

        public Entity()
        {
        }

        public Entity(Schema schema)
        {
            Schema = schema;
        }

        public Schema Schema { get; }

        public bool IsValid() => Schema != null;

        public FieldType Get<FieldType>(string fieldName)
        {
            CheckField(fieldName);
            return _values.TryGetValue(fieldName, out var value) ? (FieldType)value : default(FieldType);
        }

        /// <summary>
        /// Both unit-taking overloads of Get and Set ignore the unit type and pass values through
        /// unchanged, where Revit converts between the given display unit and internal units.
        /// </summary>
        public FieldType Get<FieldType>(string fieldName, DisplayUnitType unitType) => Get<FieldType>(fieldName);

        /// <summary>
        /// Any value is stored without checking it against the field's declared type, which Revit
        /// does.
        /// </summary>
        public void Set<FieldType>(string fieldName, FieldType value)
        {
            CheckField(fieldName);
            _values[fieldName] = value;
        }

        public void Set<FieldType>(string fieldName, FieldType value, DisplayUnitType unitType) => Set(fieldName, value);

        internal Entity Copy()
        {
            var copy = new Entity(Schema);
            foreach (var pair in _values)
            {
                copy._values[pair.Key] = pair.Value;
            }
            return copy;
        }

        private void CheckField(string fieldName)
        {
            if (Schema == null || !Schema.Fields.ContainsKey(fieldName))
            {
                throw new Exceptions.ArgumentException("There is no field " + fieldName + " in the schema of this entity.");
            }
        }
    }
}
