/*
 * Exception with a non-localizable message and an optional inner cause. Each constructor
 * null-checks its arguments after they have already been passed to the base constructor.
 */
using System;
using System.ComponentModel;

namespace Galmeria.ModelsRepository.DataProvider.Exceptions;

[Serializable]
public sealed class RepositoryCorruptedException : Exception
{
    public RepositoryCorruptedException([Localizable(isLocalizable: false)] string message) : base(message) =>
        Guard.ThrowIf.Argument.IsNull(message);

    public RepositoryCorruptedException([Localizable(isLocalizable: false)] string message, Exception innerException)
        : base(message, innerException)
    {
        Guard.ThrowIf.Argument.IsNull(message);
        Guard.ThrowIf.Argument.IsNull(innerException);
    }
}
