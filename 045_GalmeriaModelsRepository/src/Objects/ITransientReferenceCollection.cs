/*
 * Read-only collection with mutation for transient references: Add returns the item as its own
 * subtype, and both Remove forms return a bool.
 */
namespace Galmeria.ModelsRepository.Objects
{
    using System.Collections.Generic;
    using DataProvider;
    using Guard;

    public interface ITransientReferenceCollection<TBase> : IReadOnlyCollection<TBase>
        where TBase : class, IRepositoryObject
    {
        TItem Add<TItem>(TItem item) where TItem : class, TBase;

        void Clear();

        bool Remove(TBase item);
        bool Remove(RepositoryObjectId referencedId);

        /// <summary>
        /// Checks only by RepositoryObjectId; there is no item-based overload.
        /// </summary>
        bool ContainsFamily(RepositoryObjectId repositoryObjectId);
    }
}
