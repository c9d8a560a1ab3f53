using Galmeria.Core.Container.Attributes;
using Galmeria.Core.Container.LifetimeScopes;
using Galmeria.ModelsRepository.Connection;
using Galmeria.ModelsRepository.DataProvider;
using Galmeria.ModelsRepository.DataProviderAccess;
using Galmeria.ModelsRepository.Objects;

namespace Galmeria.ModelsRepository.Implementation.ObjectsFactory;

/// <summary>
/// Класс фабрики для создания объектов репозитория
/// </summary>
[InstancePerRequest(typeof(IApplicationLifetimeTag))]
internal sealed class ObjectFactory: IObjectFactory
{
  private readonly IConcurrentModelObjectCreator _modelObjectCreator;
  private readonly IConcurrentRepositoryDataSchema _dataSchema;
  
  public ObjectFactory(IConcurrentModelObjectCreator modelObjectCreator, IConcurrentRepositoryDataSchema dataSchema)
  {
    Guard.ThrowIf.Argument.IsNull(modelObjectCreator);
    Guard.ThrowIf.Argument.IsNull(dataSchema);

    _modelObjectCreator = modelObjectCreator;
    _dataSchema = dataSchema;
  }
  
  /// <summary>
  /// Builds a model object for an id that already exists; nothing is written to the repository
  /// here.
  /// </summary>
  public IRepositoryObject CreateObjectInstance(IRepositoryConnectionDataAccess connection,
    IDataDescriptor dataDescriptor, InstanceId id)
  {
    Guard.ThrowIf.Argument.IsNull(dataDescriptor);
    Guard.ThrowIf.Argument.IsNull(connection);

    return _modelObjectCreator.NewModelObject(connection, dataDescriptor, id);
  }

  public T NewObjectWithTargetId<T>(IRepositoryConnectionDataAccess connection, RepositoryObjectId targetId)
    where T : class, IRepositoryObject
  {
    Guard.ThrowIf.Argument.IsNull(targetId);
    Guard.ThrowIf.Argument.IsNull(connection);

    // The new object is linked to targetId as its target and is created in the target's model;
    // nothing is copied from it.
    var id = NewObjectInRepository(typeof(T), targetId.ModelId, targetId, null, connection.WriteAccess());
    return connection.GetObject<T>(new InstanceId(id));
  }

  public T NewObject<T>(IRepositoryConnectionDataAccess connection, ModelId modelId, IReadOnlyRepositoryObject? cloneFrom) where T : class, IRepositoryObject
  {
    Guard.ThrowIf.Argument.IsNull(connection);

    return NewObjectInternal<T>(connection, typeof(T), modelId, cloneFrom);
  }

  /// <summary>
  /// Создает в подсистеме данных новый экземпляр объекта репозитория указанного типа
  /// </summary>
  /// <typeparam name="T"> Тип создаваемого объекта</typeparam>
  /// <param name="connection"> Соединение с репозиторием в котором необходимо создать новый объект</param>
  /// <param name="objType"> Тип назначения создаваемого объекта</param>
  /// <param name="modelId"> Идентификатор модели в которой необходимо создать объект</param>
  /// <param name="cloneFrom">Если не null - новый экземпляр создается как копия предоставленного экземпляра</param>
  /// <returns> Дескриптор экземпляра объекта типа <see cref="T"/></returns>
  private T NewObjectInternal<T>(IRepositoryConnectionDataAccess connection, Type objType, ModelId modelId, IReadOnlyRepositoryObject? cloneFrom) where T : class, IRepositoryObject
  {
    // When cloning, the source's data object id becomes the new object's target id as well as the
    // source of its child objects.
    var newObjectId = NewObjectInRepository(objType, modelId, cloneFrom?.Id.DataObjectId, cloneFrom, connection.WriteAccess());
    return connection.GetObject<T>(new InstanceId(newObjectId));
  }

  /// <summary>
  /// Создает новый экземпляр в репозитории объекта требуемого типа
  /// </summary>
  /// <param name="newObjectType">тип объекта для создания</param>
  /// <param name="modelId">идентификатор модели, в которой размещается объект</param>
  /// <param name="targetId">идентификатор объекта назначения</param>
  /// <param name="cloneFrom">Если не null - новый экземпляр создается как копия предоставленного экземпляра</param>
  /// <param name="dataProviderWriteAccess">Интерфейс для работы с провайдером данных на запись</param>
  /// <returns>Идентификатор созданного экземпляра</returns>
  private RepositoryObjectId NewObjectInRepository(Type newObjectType, ModelId modelId, RepositoryObjectId? targetId,
    IReadOnlyRepositoryObject? cloneFrom, IDataProviderWriteAccess dataProviderWriteAccess)
  {
    var @descriptor = _dataSchema.GetData(newObjectType);
    // The root is written first so its id can own the first level of children.
    var newId = dataProviderWriteAccess.NewInstance(modelId, @descriptor.DataTypeId, targetId);

    var childCreationStack = new ChildCreationStack();
    childCreationStack.Add(@descriptor, newId, @descriptor.OwnershipFields, cloneFrom);

    // Children are created depth-first: each new child's own children are finished before its next
    // sibling.
    while (!childCreationStack.IsEmpty)
    {
      var childField = childCreationStack.PopChildField();
      var ownerId = childCreationStack.OwnerId;
      // When cloning, the matching child of the source is found by the same field id; with no
      // source this is null and the child starts empty.
      var childInstance = childCreationStack.CloneFrom?.GetObjectReflection().GetReadOnlyReferenceObject<IReadOnlyRepositoryObject>(childField.FieldId);
      var childDescriptor = _dataSchema.GetData(childField.FieldType);

      var childSingleId = dataProviderWriteAccess.NewInstance(modelId, childDescriptor.DataTypeId, childInstance?.Id.DataObjectId);
      // The owner's reference is set right after the child is created, before any deeper children
      // are made.
      dataProviderWriteAccess.SetReferenceId(ownerId, childField.FieldId, childSingleId);

      // Add sees the child's type against its ancestors, so a recursive schema throws here;
      // objects already created by this call are not removed.
      childCreationStack.Add(childDescriptor, childSingleId, childDescriptor.OwnershipFields, childInstance);
      // Removes finished records, including the child's own record when it has no fields, so the
      // next loop step pops from a record with fields left.
      childCreationStack.PopEmptyRecords();
    }

    return newId;
  }
}
