/*
 * Read-only collection of repository objects extended with mutation: items are added, removed or
 * checked either by instance or by RepositoryObjectId.
 */
namespace Galmeria.ModelsRepository.Objects
{
    using System.Collections.Generic;

    using DataProvider;
    using Guard;

    public interface IReferenceCollection<TBase> : IReadOnlyCollection<TBase>
        where TBase : class, IRepositoryObject
    {
        /// <summary>
        /// Creates an item of a class derived from TBase and returns it as that subtype.
        /// </summary>
        TBaseInheritor New<TBaseInheritor>() where TBaseInheritor : class, TBase;

        void Add(TBase item);

        void Clear();

        bool Contains(TBase item);
        bool Contains(RepositoryObjectId repositoryObjectId);

        void Remove(TBase item);
        void Remove(RepositoryObjectId repositoryObjectId);
    }
}
