using System;
using System.Diagnostics.CodeAnalysis;

namespace Galmeria.ModelsRepository.Implementation.FamilyFacades
{
    /// <summary>
    /// Провайдер инициализаторов для семейств.
    /// </summary>
    internal interface IConcurrentPredefinedFamilyInitializerAdapterProvider
    {
        /// <summary>
        /// Попытаться предоставить инициализатор.
        /// </summary>
        /// <param name="family">Описание семейства.</param>
        /// <param name="initializerAdapter">Инициализатор для семейства.</param>
        /// <returns>true в случае успешного предоставления инициализатора, false в противном случае.</returns>
        bool TryProvide(Type family, [MaybeNullWhen(false)] out IPredefinedFamilyInitializerAdapter initializerAdapter);
    }
}
