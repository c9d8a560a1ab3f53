/*
 * Empty event data raised for a VCS change. It carries no details.
 */
using System;
using Galmeria.Common.CodeConventions.Attributes;

namespace Galmeria.ModelsRepository.DataProvider.Events;

public sealed class VCSChangedEventArgs : EventArgs
{
    [PublicInterface]
    public VCSChangedEventArgs()
    {
    }
}
