/*
 * Defines a fluent schema builder from IRevitApplication.CreateSchemaBuilder. The Set methods
 * return the builder so that calls chain. Each Add field method returns a field builder, and
 * Finish yields the IRevitSchema.
 */
namespace Galmeria.RBim.RPlatform.General {
    
    public interface IRevitSchemaBuilder {
        IRevitSchemaBuilder SetReadAccessLevel(RevitAccessLevel accessLevel);
        IRevitSchemaBuilder SetWriteAccessLevel(RevitAccessLevel accessLevel);
        IRevitSchemaBuilder SetVendorId(string vendorId);
        IRevitSchemaBuilder SetSchemaName(string schemaName);
        /// <summary>
        /// Finish returns the built schema, which CreateEntity and IRevitElement.GetEntity then
        /// use.
        /// </summary>
        IRevitSchema Finish();

        // Simple fields
        IRevitFieldBuilder AddSimpleField<T>(string fieldName);
        
        // Array fields
        IRevitFieldBuilder AddArrayField<T>(string fieldName);

        // Map fields
        IRevitFieldBuilder AddMapField<TKey, TValue>(string fieldName);
        
        // Position fields
        IRevitFieldBuilder AddPositionField(string fieldName);

        // Angle fields
        IRevitFieldBuilder AddRotationField(string fieldName);
    }
}
