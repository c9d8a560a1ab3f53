using System;
using Galmeria.ModelsRepository.Connection;
using Galmeria.ModelsRepository.DataProvider;

namespace Galmeria.ModelsRepository.Objects.Implementation;

/// <summary>
/// Корневой объект репозитория.
/// </summary>
public abstract class RepositoryRootObject<TObjectData> : RepositoryObject<TObjectData>, IReadWriteRepositoryRootObject, IReadOnlyRepositoryRootObject
    where TObjectData : class, IDataFields, new()
{
    /// <summary>
    /// Инициализирует класс.
    /// </summary>
    /// <param name="id">Идентификатор объекта.</param>
    /// <param name="connectionDataAccess">Доступ к данным.</param>
    /// <param name="dataDescriptor">Дескриптор данных объекта.</param>
    /// <exception cref="ArgumentNullException">
    /// Если <paramref name="connectionDataAccess"/> или <paramref name="dataDescriptor"/> равны <c>null</c>.
    /// </exception>
    protected RepositoryRootObject(in InstanceId id, IRepositoryConnectionDataAccess connectionDataAccess, IDataDescriptor<RepositoryRootObject<TObjectData>, TObjectData, IReadWriteRepositoryRootObject, IReadOnlyRepositoryRootObject> dataDescriptor) : base(id, connectionDataAccess, dataDescriptor)
    {
        // Repeats the null checks for the parameters this class declares in its documented
        // ArgumentNullException contract.
        Guard.ThrowIf.Argument.IsNull(connectionDataAccess);
        Guard.ThrowIf.Argument.IsNull(dataDescriptor);

    }

    /// <summary>
    /// Получает доступный только для чтения объект к текущему.
    /// <para>
    /// N.B. <c>IReadOnlyRepositoryObjectAccess.AsReadOnly().AsReadOnly()</c> должен возвращать тот же самый объект, что и
    /// <c>IReadOnlyRepositoryObjectAccess.AsReadOnly()</c>.
    /// </para>
    /// </summary>
    public IReadOnlyRepositoryRootObject AsReadOnly() => this;
}
