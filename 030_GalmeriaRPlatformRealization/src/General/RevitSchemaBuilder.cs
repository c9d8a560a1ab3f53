/*
 * Wraps Revit's extensible-storage SchemaBuilder behind IRevitSchemaBuilder. Each setter passes
 * its call through and returns a new wrapper around the builder Revit returns, so calls can be
 * chained. The public constructor defaults read and write access to public, while the private one
 * skips that, so chained setters do not reset levels set earlier. The field methods return
 * IRevitFieldBuilder wrappers, and Finish turns the accumulated definition into an IRevitSchema.
 */
using Autodesk.Revit.DB;
using Autodesk.Revit.DB.ExtensibleStorage;
using Galmeria.RBim.RPlatform.General;

namespace Galmeria.RPlatform.Realization.General;

internal sealed class RevitSchemaBuilder : IRevitSchemaBuilder
{
    public RevitSchemaBuilder(SchemaBuilder schemaBuilder)
    {
        SchemaBuilder = schemaBuilder;
        SchemaBuilder.SetReadAccessLevel(AccessLevel.Public);
        SchemaBuilder.SetWriteAccessLevel(AccessLevel.Public);
    }

    private RevitSchemaBuilder(SchemaBuilder schemaBuilder, bool keepAccessLevels)
    {
        SchemaBuilder = schemaBuilder;
    }

    private SchemaBuilder SchemaBuilder { get; }

    #region IRevitSchemaBuilder Members

    public IRevitSchemaBuilder SetReadAccessLevel(RevitAccessLevel accessLevel)
    {
        // The new wrapper is built without the public defaults, so the levels already set are kept.
        return new RevitSchemaBuilder(SchemaBuilder.SetReadAccessLevel(accessLevel.GetRevitAccessLevel()), true);
    }

    public IRevitSchemaBuilder SetWriteAccessLevel(RevitAccessLevel accessLevel)
    {
        return new RevitSchemaBuilder(SchemaBuilder.SetWriteAccessLevel(accessLevel.GetRevitAccessLevel()), true);
    }

    public IRevitSchemaBuilder SetVendorId(string vendorId)
    {
        return new RevitSchemaBuilder(SchemaBuilder.SetVendorId(vendorId), true);
    }

    public IRevitSchemaBuilder SetSchemaName(string schemaName)
    {
        return new RevitSchemaBuilder(SchemaBuilder.SetSchemaName(schemaName), true);
    }

    public IRevitFieldBuilder AddSimpleField<T>(string fieldName)
    {
        // Revit checks the value type passed as typeof(T) at this call and rejects types
        // extensible storage does not support.
        return new RevitFieldBuilder(SchemaBuilder.AddSimpleField(fieldName, typeof(T)));
    }

    public IRevitFieldBuilder AddArrayField<T>(string fieldName)
    {
        return new RevitFieldBuilder(SchemaBuilder.AddArrayField(fieldName, typeof(T)));
    }

    public IRevitFieldBuilder AddMapField<TKey, TValue>(string fieldName)
    {
        return new RevitFieldBuilder(SchemaBuilder.AddMapField(fieldName, typeof(TKey), typeof(TValue)));
    }

    public IRevitFieldBuilder AddPositionField(string fieldName)
    {
        // Revit requires a spec on XYZ and double fields. Position uses Length and rotation,
        // below, uses Angle, and that spec decides which units a value can be read or written in.
        var fieldBuilder = SchemaBuilder.AddSimpleField(fieldName, typeof(XYZ));
        fieldBuilder.SetSpec(SpecTypeId.Length);
        return new RevitFieldBuilder(fieldBuilder);
    }

    public IRevitFieldBuilder AddRotationField(string fieldName)
    {
        var fieldBuilder = SchemaBuilder.AddSimpleField(fieldName, typeof(double));
        fieldBuilder.SetSpec(SpecTypeId.Angle);
        return new RevitFieldBuilder(fieldBuilder);
    }

    public IRevitSchema Finish()
    {
        // Finish creates and registers the schema in Revit, so call it only after all fields and
        // settings have been added.
        return new RevitSchema(SchemaBuilder.Finish());
    }

    #endregion
}
