/*
 * Empty event data signalling that the list of local changes changed. It carries no details.
 */
using System;
using Galmeria.Common.CodeConventions.Attributes;

namespace Galmeria.ModelsRepository.DataProvider.Events;

public sealed class LocalChangesListChangedEventArgs : EventArgs
{
    [PublicInterface]
    public LocalChangesListChangedEventArgs()
    {
    }
}
