/*
 * Incompatible-data exception for enum data. Its message is null-checked and marked as not
 * localizable.
 */
using System.ComponentModel;

namespace Galmeria.ModelsRepository.DataProvider.Exceptions;

[Localizable(isLocalizable: false)]
public sealed class IncompatibleDataEnumException : Container.IncompatibleDataException
{
    public IncompatibleDataEnumException(string message) : base(message) => Guard.ThrowIf.Argument.IsNull(message);
}
