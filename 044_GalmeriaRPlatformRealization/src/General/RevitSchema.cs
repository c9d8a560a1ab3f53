/*
 * Wraps a finished extensible-storage Schema, reading its GUID and name live and handing this
 * wrapper to each new RevitEntity it creates.
 */
using System;
using Galmeria.RBim.RPlatform.General;
using Autodesk.Revit.DB.ExtensibleStorage;
using Guard;

namespace Galmeria.RPlatform.Realization.General
{
    internal sealed class RevitSchema : IRevitSchema
    {
        public RevitSchema(Schema schema)
        {
            Schema = schema;
        }

        public Schema Schema { get; }
        public Guid Guid => Schema.GUID;
        public string SchemaName => Schema.SchemaName;

        public IRevitEntity CreateEntity()
        {
            return new RevitEntity(this);
        }
    }
}
