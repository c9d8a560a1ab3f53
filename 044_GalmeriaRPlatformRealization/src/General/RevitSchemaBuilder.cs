/*
 * Wraps a Revit SchemaBuilder as a fluent builder: the setters change the Revit builder and return
 * this wrapper, so calls can chain. The Add methods return field builders for further field
 * settings, and Finish produces the schema as a RevitSchema. Read and write access are set to
 * public in the constructor and stay that way unless the setters change them.
 */
using Autodesk.Revit.DB;
using Autodesk.Revit.DB.ExtensibleStorage;
using Galmeria.RBim.RPlatform.General;
using Guard;

namespace Galmeria.RPlatform.Realization.General
{
    internal sealed class RevitSchemaBuilder : IRevitSchemaBuilder
    {
        public RevitSchemaBuilder(SchemaBuilder schemaBuilder)
        {
            SchemaBuilder = schemaBuilder;

            // These defaults are applied before any setter runs, so a later SetReadAccessLevel or
            // SetWriteAccessLevel overrides them.
            SchemaBuilder.SetReadAccessLevel(AccessLevel.Public);
            SchemaBuilder.SetWriteAccessLevel(AccessLevel.Public);
        }

        private SchemaBuilder SchemaBuilder { get; }

        public IRevitSchemaBuilder SetReadAccessLevel(RevitAccessLevel accessLevel)
        {
            SchemaBuilder.SetReadAccessLevel(accessLevel.GetRevitAccessLevel());
            return this;
        }

        public IRevitSchemaBuilder SetWriteAccessLevel(RevitAccessLevel accessLevel)
        {
            SchemaBuilder.SetWriteAccessLevel(accessLevel.GetRevitAccessLevel());
            return this;
        }

        public IRevitSchemaBuilder SetVendorId(string vendorId)
        {
            SchemaBuilder.SetVendorId(vendorId);
            return this;
        }

        public IRevitSchemaBuilder SetSchemaName(string schemaName)
        {
            SchemaBuilder.SetSchemaName(schemaName);
            return this;
        }

        public IRevitFieldBuilder AddSimpleField<T>(string fieldName)
        {
            // The field's stored type is the generic argument; for example,
            // AddSimpleField<int>("Count") adds an int field named Count.
            return new RevitFieldBuilder(SchemaBuilder.AddSimpleField(fieldName, typeof(T)));
        }

        public IRevitFieldBuilder AddArrayField<T>(string fieldName)
        {
            return new RevitFieldBuilder(SchemaBuilder.AddArrayField(fieldName, typeof(T)));
        }

        public IRevitFieldBuilder AddMapField<TKey, TValue>(string fieldName)
        {
            // Adds a map field with TKey as its key type and TValue as its value type.
            return new RevitFieldBuilder(SchemaBuilder.AddMapField(fieldName, typeof(TKey), typeof(TValue)));
        }

        public IRevitFieldBuilder AddPositionField(string fieldName)
        {
            var fieldBuilder = SchemaBuilder.AddSimpleField(fieldName, typeof(XYZ));
            // A position is stored as an XYZ tagged with the length unit type.
            fieldBuilder.SetUnitType(UnitType.UT_Length);
            return new RevitFieldBuilder(fieldBuilder);
        }

        public IRevitFieldBuilder AddRotationField(string fieldName)
        {
            var fieldBuilder = SchemaBuilder.AddSimpleField(fieldName, typeof(double));
            // A rotation is stored as a double tagged with the angle unit type.
            fieldBuilder.SetUnitType(UnitType.UT_Angle);
            return new RevitFieldBuilder(fieldBuilder);
        }

        public IRevitSchema Finish()
        {
            return new RevitSchema(SchemaBuilder.Finish());
        }
    }
}
