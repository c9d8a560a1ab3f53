/*
 * Read-only family tied to a predefined description; it converts to a typed
 * ReadOnlyPredefinedFamily or tries a facade cast.
 */
namespace Galmeria.ModelsRepository.PredefinedFamilies
{
    using Families;
    using Objects;
    using System.Diagnostics.CodeAnalysis;

    public interface IReadOnlyPredefinedFamily : IReadOnlyFamily
    {
        IPredefinedFamilyDescription PredefinedFamilyDescription { get; }

        ReadOnlyPredefinedFamily<TFacade> AsPredefined<TFacade>()
            where TFacade : class, IPredefinedFamilyFacade;

        /// <summary>
        /// Requires only a class type; the out facade may be null when false is returned.
        /// </summary>
        bool TryCast<TFacade>([MaybeNullWhen(false)] out TFacade facade) where TFacade : class;
    }
}
