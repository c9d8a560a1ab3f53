/*
 * Thrown by the converters when a DTO's list or array is null at conversion time; the message
 * names the DTO or the member.
 */
using System.ComponentModel;

namespace Galmeria.ModelsRepository.DataProvider.TypesConverters
{
    [Serializable]
    public sealed class DtoWasNotInitException : Exception
    {
        public DtoWasNotInitException([Localizable(false)] String message)
            : base(message)
        {
            Guard.ThrowIf.Argument.IsNull(message, nameof(message));
        }
    }
}
