/*
 * Signals an invalid property definition using a non-localized message; a null message is rejected
 * after the base constructor has run.
 */
namespace Galmeria.ModelsRepository.Implementation.FamilyFacades
{
    using System;
    using System.ComponentModel;

    [Serializable]
    public sealed class InvalidPropertyDefinitionException : Exception
    {
        public InvalidPropertyDefinitionException([Localizable(false)] string message) : base(message)
        {
            Guard.ThrowIf.Argument.IsNull(message);
        }
    }
}
