/*
 * Converts an InstanceId to and from its serializable DTO by running the data object id and each
 * context path entry through their own ToDto and FromDto extensions. A null DataId throws, while a
 * null ContextIds list yields an id with the empty context.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Guard;

namespace Galmeria.ModelsRepository.DataProvider.TypesConverters
{
    internal static class DtoInstanceIdExtensions
    {
        public static DtoInstanceId ToDto(this InstanceId id)
        {
            var ids = new List<DtoRepositoryObjectId>(id.ContextId.RootPathId.Length);
            foreach (var repositoryObjectId in id.ContextId.RootPathId.Backward())
            {
                ids.Add(repositoryObjectId.ToDto());
            }
            // The ids are reversed after the Backward walk, so ContextIds stores them in the
            // opposite order to the one Backward yields.
            ids.Reverse();
            
            return new DtoInstanceId { DataId = id.DataObjectId.ToDto(), ContextIds = ids };
        }
        
        public static InstanceId FromDto(this DtoInstanceId dto)
        {
            ThrowIf.Argument.IsNull(dto, nameof(dto));

            var contextIdsList = dto.ContextIds;
            var dataIdDto = dto.DataId;

            if (dataIdDto is null)
                throw new DtoWasNotInitException(nameof(DtoInstanceId) + "." + nameof(DtoInstanceId.DataId));

            // Unlike a null DataId, a missing list is read as no context rather than as an error.
            if (contextIdsList is null)
                return new InstanceId(dataIdDto.FromDto(), InstanceContextId.EmptyContextId);

            var dataId = dataIdDto.FromDto();
            var pathId = new ContextPath(contextIdsList.Select((DtoRepositoryObjectId x) => x.FromDto()).ToArray());
            var instanceContextId = new InstanceContextId(in pathId);

            return new InstanceId(dataId, instanceContextId);
        }
    }
}
