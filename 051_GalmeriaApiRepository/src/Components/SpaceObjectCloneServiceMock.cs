/*
 * Implements ISpaceObjectCloneService with two members that throw NotImplementedException on every
 * call, whatever their arguments, so no object is cloned and no list is returned.
 */
using Galmeria.ModelsRepository.BasicData;
using Galmeria.ModelsRepository.Connection;
using Galmeria.ModelsRepository.DataProvider;
using Galmeria.ServerUtils.Cloning;
using System;
using System.Collections.Generic;

namespace Galmeria.Api.Repository.Components
{
    /// <summary>
    /// Класс имитириует сервис клонирования.
    /// </summary>
    internal sealed class SpaceObjectCloneServiceMock : ISpaceObjectCloneService
    {
        /// <summary>
        /// <see cref="ISpaceObjectCloneService.CloneObjects(RepositoryWriteAccess, CloningMultipleObjectsInfo)"/> 
        /// </summary>
        public void CloneObjects(RepositoryWriteAccess connection, CloningMultipleObjectsInfo cloningInfo)
        {
            // Every call ends here with an exception, before the connection or the cloning info is
            // used.
            throw new NotImplementedException();
        }

        /// <summary>
        /// <see cref="ISpaceObjectCloneService.CloneAndGetObjects(RepositoryWriteAccess, CloningMultipleObjectsInfo)"/>
        /// </summary>
        public List<InstanceId> CloneAndGetObjects(RepositoryWriteAccess connection, CloningMultipleObjectsInfo cloningInfo)
        {
            // No list of new InstanceId values is produced, and the exception propagates to the
            // caller instead.
            throw new NotImplementedException();
        }
    }
}
