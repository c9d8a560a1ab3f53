/*
 * Entry point to repository data. It exposes the lock, schemas, reactor controller, transient
 * model and project location, and hands out separate read and write access objects. Being
 * IDisposable, it is disposed by its owner.
 */
using System;
using Galmeria.ModelsRepository.DataProvider;
using Galmeria.Core.Container.ProjectScope;

namespace Galmeria.ModelsRepository.DataProviderAccess
{
    /// <summary>
    /// Интерфейс модуля доступа к модели данных репозитория.
    /// </summary>
    public interface IRepositoryDataProvider : IDisposable
    {
        IRepositoryReaderWriterLock RwLock { get; }
        IConcurrentTypeDefinitionSchema TypeDefinitionSchema { get; }
        IConcurrentRepositoryDataSchema DataSchema { get; }
        IRepositoryEventReactorController EventReactorController { get; }
        ITransientModel TransientModel { get; }
        IProjectLocation ProjectLocation { get; }

        IDataProviderReadAccess GetReadAccess();
        IDataProviderWriteAccess GetWriteAccess();
        bool IsRepositoryCorrupted();
    }
}
