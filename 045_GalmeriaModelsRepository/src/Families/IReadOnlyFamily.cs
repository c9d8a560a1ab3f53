/*
 * Read-only view of a family repository object: its id, its description, and its property
 * instances looked up by field id in typed or untyped form.
 */
namespace Galmeria.ModelsRepository.Families
{
    using System.Collections.Generic;
    using DataProvider;
    using ObjectsProperties;
    using PredefinedFamilies;
    using Objects;

    public interface IReadOnlyFamily : IReadOnlyRepositoryObject
    {
        FamilyId Id { get; }

        IFamilyDescription FamilyDescription { get; }

        /// <summary>
        /// Maps each field id to an int position.
        /// </summary>
        IReadOnlyDictionary<DataValueFieldId, int> PropertiesOrder { get; }

        bool ContainsProperty(DataValueFieldId fieldId);

        IEnumerable<IReadOnlyPropertyInstance> GetProperties();

        IReadOnlyPropertyInstance GetProperty(DataValueFieldId fieldId);

        IReadOnlyPropertyInstance<T> GetProperty<T>(DataValueFieldId fieldId);

        /// <summary>
        /// Returns a T directly, whereas GetProperty&lt;T&gt; returns the typed instance.
        /// </summary>
        T EvaluateProperty<T>(DataValueFieldId fieldId);

        /// <summary>
        /// Constrained only to class, so any reference type may be requested.
        /// </summary>
        TFacade As<TFacade>()
            where TFacade : class;
    }
}
