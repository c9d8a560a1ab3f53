/*
 * Incompatible-data exception for type definition schemas. The message must not be null and is
 * marked as not localizable.
 */
using System.ComponentModel;

namespace Galmeria.ModelsRepository.DataProvider.Exceptions;

[Localizable(isLocalizable: false)]
public sealed class IncompatibleTypeDefinitionSchemaException
    : Container.IncompatibleDataException
{
    public IncompatibleTypeDefinitionSchemaException(string message) : base(message) =>
        Guard.ThrowIf.Argument.IsNull(message);
}
