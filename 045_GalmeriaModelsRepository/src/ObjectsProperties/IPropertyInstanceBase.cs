/*
 * State shared by read-only and writable property instances: field id, value type, description,
 * and flags for definition, default, editing, unlock and constant use.
 */
namespace Galmeria.ModelsRepository.ObjectsProperties
{
    using System;
    using DataProvider;

    public interface IPropertyInstanceBase
    {
        InstanceFieldId FieldId { get; }

        Type ValueType { get; }

        IPropertyDescription PropertyDescription { get; }

        bool IsDefined { get; }

        bool IsDefault { get; }

        bool IsEditable { get; }

        bool IsUnlocked { get; }

        bool IsUnlockEditable { get; }

        bool IsConstantAllowed { get; }
    }
}
