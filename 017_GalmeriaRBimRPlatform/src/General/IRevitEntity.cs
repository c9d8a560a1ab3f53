/*
 * Defines a storage entity made by IRevitSchema.CreateEntity. Its fields are read and written by
 * name through generic Get and Set, which can convert through a display unit type. Position and
 * rotation fields have their own helpers.
 */
using Galmeria.Geometry.Objects;

namespace Galmeria.RBim.RPlatform.General {
    
    public interface IRevitEntity {
        void Set<T>(string fieldName, T value);
        T Get<T>(string fieldName);
        void Set<T>(string fieldName, T value, RevitDisplayUnitType displayUnitType);
        T Get<T>(string fieldName, RevitDisplayUnitType displayUnitType);
        Position3D GetPosition(string fieldName);
        void SetPosition(string fieldName, Position3D position);
        bool IsValid { get; }
        double GetRotation(string fieldName);
        void SetRotation(string fieldName, double angle);
    }
}
