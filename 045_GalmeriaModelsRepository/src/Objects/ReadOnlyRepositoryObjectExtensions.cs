using Galmeria.ModelsRepository.DataProvider;

namespace Galmeria.ModelsRepository.Objects;

/// <summary>
/// Вспомогательные методы для работы с <see cref="IReadOnlyRepositoryObject"/>.
/// </summary>
public static class ReadOnlyRepositoryObjectExtensions
{
 #region Methods (1)

    /// <summary>
    /// Возвращает идентификатор данных объекта.
    /// </summary>
    /// <param name="repositoryObject">Неизменяемый объект модели.</param>
    /// <returns>Идентификатор данных объекта.</returns>
    public static DataTypeId GetDataTypeId(this IReadOnlyRepositoryObject repositoryObject)
    {
        Guard.ThrowIf.Argument.IsNull(repositoryObject);
        // The id is read from the object's own reflection descriptor, so it reflects the runtime
        // object rather than the static type of the reference.
        var reflection = repositoryObject.GetObjectReflection();
        return reflection.DataDescriptor.DataTypeId;
    }

 #endregion Methods
}
