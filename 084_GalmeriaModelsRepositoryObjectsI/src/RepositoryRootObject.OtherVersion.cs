namespace Galmeria.ModelsRepository.Objects.Implementation;

using Galmeria.ModelsRepository.Connection;
using Galmeria.ModelsRepository.DataProvider;

/// <summary>
/// \~english Represents root object of data model.
/// \~russian Корневой объект модели данных.
/// </summary>
/// <typeparam name="TObjectData"> \~english Entity data describing the data model object. \~russian Данные сущности, описывающие объект модели данных. </typeparam>
public abstract class RepositoryRootObject<TObjectData>: RepositoryObject<TObjectData>
    , IReadWriteRepositoryRootObject
    where TObjectData : class, IDataFields, new()
{
    #region Constructor

    /// <summary>
    /// \~english Constructor. Automatically loads data
    /// \~russian Конструктор. Автозагрузка данных.
    /// </summary>
    /// <param name="connectionDataAccess"> \~english Repository connection \~russian Репозиторий подключения</param>
    /// <param name="dataDescriptor"> \~english Descriptor of the relationship between object data and an instance of an object. \~russian Дескриптор отношения между данными объекта и экземпляром объекта. </param>
    protected RepositoryRootObject(InstanceId id, IRepositoryConnectionDataAccess connectionDataAccess, IDataDescriptor<RepositoryRootObject<TObjectData>, TObjectData, IReadWriteRepositoryRootObject, IReadOnlyRepositoryRootObject> dataDescriptor)
        : base(in id, connectionDataAccess, dataDescriptor)
    {
        // These checks run only after the base constructor has already received both arguments, so
        // the base must not rely on them being non-null. A null connection is rejected before the
        // descriptor is checked.
        Guard.ThrowIf.Argument.IsNull(connectionDataAccess);
        Guard.ThrowIf.Argument.IsNull(dataDescriptor);
    }

    #endregion

    /// <summary>
    /// Returns this same instance typed as the read-only interface, not a copy. Changes made
    /// through the read-write reference stay visible through the view, and a cast back regains
    /// write access.
    /// </summary>
    public IReadOnlyRepositoryRootObject AsReadOnly()
        => this;
}
