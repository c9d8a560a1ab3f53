using Galmeria.ModelsRepository.Families;
using System.Diagnostics.CodeAnalysis;

namespace Galmeria.ModelsRepository.Implementation.FamilyFacades
{
    /// <summary>
    /// Потокобезопасный фабрика производящая создание фасадов семейств.
    /// </summary>
    internal interface IConcurrentFamilyFacadesCreator
    {
        /// <summary>
        /// Создать фасад семейства для модели.
        /// </summary>
        /// <param name="family">Семейство модели для которого необходимо создать фасад.</param>
        /// <param name="facade">Созданный фасад если операция прошла успешно, иначе null.</param>
        /// <typeparam name="T">Тип интерфейса сервиса для создания фасада.</typeparam>
        /// <returns>true - если фасад создан успешно, иначе false.</returns>
        bool TryCreateFamilyFacade<T>(IReadOnlyFamily family, [MaybeNullWhen(false)] out T facade) where T : class;
    }
}
