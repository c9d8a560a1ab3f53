/*
 * Read-only dictionary of repository objects that adds creation by key, removal by key, and an
 * indexer redeclared with new to add a setter.
 */
namespace Galmeria.ModelsRepository.Objects
{
    using System.Collections.Generic;
    using System.Diagnostics.CodeAnalysis;

    public interface IReferenceDictionary<TKey, TRepositoryObject> : IReadOnlyDictionary<TKey, TRepositoryObject>
        where TRepositoryObject : class, IRepositoryObject
    {
        /// <summary>
        /// The created object is returned typed as the requested inheritor.
        /// </summary>
        TRepositoryObjectInheritor New<TRepositoryObjectInheritor>(TKey key)
            where TRepositoryObjectInheritor : class, TRepositoryObject;

        new TRepositoryObject this[TKey key] { get; set; }

        void Remove(TKey key);
    }
}
