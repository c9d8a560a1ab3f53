/*
 * Wraps a Revit extensible-storage entity, either an existing one or a new empty one built from a
 * platform schema. Typed field reads and writes are forwarded to it. The unit-aware overloads cast
 * the platform display unit to Revit's. The position and rotation helpers fix the units to meters
 * and radians, so callers pass values in those units.
 */
using Autodesk.Revit.DB;
using Autodesk.Revit.DB.ExtensibleStorage;
using Galmeria.Geometry.Objects;
using Galmeria.RBim.RPlatform.General;
using Galmeria.RPlatform.Realization.Extensions;

namespace Galmeria.RPlatform.Realization.General
{
    internal sealed class RevitEntity : IRevitEntity
    {
        public RevitEntity(Entity entity)
        {
            Guard.ThrowIf.Argument.IsNull(entity, nameof(entity));

            Entity = entity;
        }

        public RevitEntity(IRevitSchema schema)
        {
            // The schema must be the RevitSchema realization; any other IRevitSchema
            // implementation fails this cast with an InvalidCastException.
            Entity = new Entity(((RevitSchema)schema).Schema);
        }

        public Entity Entity { get; }

        public void Set<T>(string fieldName, T value)
        {
            Entity.Set(fieldName, value);
        }

        public TSource Get<TSource>(string fieldName)
        {
            return Entity.Get<TSource>(fieldName);
        }

        public void Set<T>(string fieldName, T value, RevitDisplayUnitType displayUnitType)
        {
            Entity.Set(fieldName, value, (DisplayUnitType)displayUnitType);
        }

        public T Get<T>(string fieldName, RevitDisplayUnitType displayUnitType)
        {
            return Entity.Get<T>(fieldName, (DisplayUnitType)displayUnitType);
        }

        public Position3D GetPosition(string fieldName)
        {
            // The stored XYZ is read in meters and converted to a platform position, matching
            // SetPosition so that a value written there reads back unchanged.
            return Entity.Get<XYZ>(fieldName, DisplayUnitType.DUT_METERS).ToPosition3D();
        }

        public void SetPosition(string fieldName, Position3D position)
        {
            Entity.Set(fieldName, position.ToXyz(), DisplayUnitType.DUT_METERS);
        }

        public double GetRotation(string fieldName)
        {
            // Read in radians, the same unit SetRotation writes with.
            return Entity.Get<double>(fieldName, DisplayUnitType.DUT_RADIANS);
        }

        public void SetRotation(string fieldName, double angle)
        {
            Entity.Set(fieldName, angle, DisplayUnitType.DUT_RADIANS);
        }

        public bool IsValid => Entity.IsValid();
    }
}
