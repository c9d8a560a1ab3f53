/*
 * Holds the identifier of a newly created repository object as event data. The constructor rejects
 * a null identifier.
 */
using System;

namespace Galmeria.ModelsRepository.DataProvider.Events;

#pragma warning disable

public sealed class InstanceCreatedEventArgs : EventArgs
{
    public InstanceCreatedEventArgs(RepositoryObjectId newInstanceId)
    {
        Guard.ThrowIf.Argument.IsNull(newInstanceId);
        NewInstanceId = newInstanceId;
    }

    public RepositoryObjectId NewInstanceId { get; }
}
