using Galmeria.EventBroker;
using Galmeria.ModelsRepository.DataProvider;
using Galmeria.ModelsRepository.DataProvider.Events;
using Galmeria.ModelsRepository.Objects;
using Galmeria.Collections.WriteProtected.Constant.List;

namespace Galmeria.ModelsRepository.Implementation.Events;

/// <summary>
/// Подписывает обработчики на события объектов типа <typeparamref name="TEventTopic"/>
/// с отбором по идентификаторам полей.
/// </summary>
internal sealed class RepositoryEventRouter<TEventTopic, TPublishStrategy, TRaiseExecutorStrategy>
  where TEventTopic : IRepositoryObject
  where TPublishStrategy : class, IPublishStrategy
  where TRaiseExecutorStrategy : class, IRaiseExecutorStrategy
{
  /// <summary>
  /// Shared internal router that holds all subscriptions; this class only adds the topic type and
  /// field filters.
  /// </summary>
  private readonly IConcurrentEventRouterInternal _eventRouter;

  /// <summary>
  /// Создает экземпляр <see cref="RepositoryEventRouter{TEventTopic,TPublishStrategy, TRaiseExecutorStrategy}"/>.
  /// </summary>
  /// <param name="eventRouter">Объект для управления событиями</param>
  public RepositoryEventRouter(IConcurrentEventRouterInternal eventRouter)
  {
    Guard.ThrowIf.Argument.IsNull(eventRouter, nameof(eventRouter));
    _eventRouter = eventRouter;
  }

  /// <summary>
  /// Инициализирует контроллера событий для события <see cref="PropertyChangedEventArgs"/>
  /// для элемента с идентификатором <paramref name="fieldId"/>.
  /// </summary>
  /// <param name="action">Действие, которое будет выполнено.</param>
  /// <param name="fieldId">Идентификатор поля для идентификатора источника.</param>
  public void OnProperty(
    Action<EventPack<PropertyChangedEventArgs>> action, DataValueFieldId fieldId)
  {
    Guard.ThrowIf.Argument.IsNull(action, nameof(action));
    Guard.ThrowIf.Argument.IsNull(fieldId, nameof(fieldId));

    // The filter runs for every property change on the topic type; only an exact field id match
    // invokes the handler.
    _eventRouter.Subscribe<TEventTopic, PropertyChangedEventArgs, TPublishStrategy, TRaiseExecutorStrategy>(
      message => {
      Guard.ThrowIf.Variable.IsNull(message, nameof(message));

      return message.EventArgs.FieldId == fieldId;
    }, action);
  }

  /// <summary>
  /// Инициализирует контроллера событий для события <see cref="ReferenceCollectionFieldItemChangedEventArgs"/>
  /// для элементов с идентификаторами из <paramref name="fieldIds"/>.
  /// </summary>
  /// <param name="action">Действие, которое будет выполнено.
  /// </param>
  /// <param name="fieldIds">Список идентификаторов полей для идентификатора источника событий.
  /// </param>
  public void OnReferenceCollection(
    Action<EventPack<ReferenceCollectionFieldItemChangedEventArgs>> action, ConstantList<DataReferenceCollectionFieldId> fieldIds)
  {

    Guard.ThrowIf.Argument.IsNull(action, nameof(action));
    // ConstantList is a struct, so a default value is rejected here instead of failing later
    // inside the filter.
    Guard.ThrowIf.Argument.IsStructNotInitialized(fieldIds.IsValid, nameof(fieldIds));

    _eventRouter.Subscribe<TEventTopic, ReferenceCollectionFieldItemChangedEventArgs, TPublishStrategy, TRaiseExecutorStrategy>(
      message => {
      Guard.ThrowIf.Variable.IsNull(message, nameof(message));

      // Events are matched on the field they target (ToFieldId); an empty list makes the
      // subscription never fire.
      return fieldIds.Contains(message.EventArgs.ToFieldId);
    }, action);
  }

  /// <summary>
  /// Инициализирует контроллера событий для события для события <see cref="ReferenceCollectionFieldItemChangedEventArgs"/>
  /// для элемента с идентификатором <paramref name="fieldId"/>.
  /// </summary>
  /// <param name="action">Действие, которое будет выполнено.
  /// </param>
  /// <param name="fieldId">Идентификатор поля для идентификатора источника событий.
  /// </param>
  public void OnReferenceCollection(
    Action<EventPack<ReferenceCollectionFieldItemChangedEventArgs>> action, DataReferenceCollectionFieldId fieldId)
  {

    Guard.ThrowIf.Argument.IsNull(action, nameof(action));
    Guard.ThrowIf.Argument.IsNull(fieldId, nameof(fieldId));

    // This overload and the ones below differ only in event type, so the broker dispatches each on
    // its own; a field-only filter would otherwise mix change, add and remove events.
    _eventRouter.Subscribe<TEventTopic, ReferenceCollectionFieldItemChangedEventArgs, TPublishStrategy, TRaiseExecutorStrategy>(
      message => {
      Guard.ThrowIf.Variable.IsNull(message, nameof(message));

      return fieldId == message.EventArgs.ToFieldId;
    }, action);
  }

  /// <summary>
  /// Инициализирует контроллера событий для события для события <see cref="ReferenceCollectionFieldItemAddedEventArgs"/>
  /// для элемента с идентификатором <paramref name="fieldId"/>.
  /// </summary>
  /// <param name="action">Действие, которое будет выполнено.
  /// </param>
  /// <param name="fieldId">Идентификатор поля для идентификатора источника событий.
  /// </param>
  public void OnReferenceCollection(
    Action<EventPack<ReferenceCollectionFieldItemAddedEventArgs>> action, DataReferenceCollectionFieldId fieldId)
  {
    Guard.ThrowIf.Argument.IsNull(action, nameof(action));
    Guard.ThrowIf.Argument.IsNull(fieldId, nameof(fieldId));

    _eventRouter.Subscribe<TEventTopic, ReferenceCollectionFieldItemAddedEventArgs, TPublishStrategy, TRaiseExecutorStrategy>(
      message => {
      Guard.ThrowIf.Variable.IsNull(message, nameof(message));

      // Matched on the target field, the same as the change and remove overloads, so one field id
      // covers all three event kinds.
      return fieldId==message.EventArgs.ToFieldId;
    }, action);
  }

  /// <summary>
  /// Инициализирует контроллера событий для события для события <see cref="ReferenceCollectionFieldItemRemovedEventArgs"/>
  /// для элемента с идентификатором <paramref name="fieldId"/>.
  /// </summary>
  /// <param name="action">Действие, которое будет выполнено.
  /// </param>
  /// <param name="fieldId">Идентификатор поля для идентификатора источника событий.
  /// </param>
  public void OnReferenceCollection(
    Action<EventPack<ReferenceCollectionFieldItemRemovedEventArgs>> action, DataReferenceCollectionFieldId fieldId)
  {
    Guard.ThrowIf.Argument.IsNull(action, nameof(action));
    Guard.ThrowIf.Argument.IsNull(fieldId, nameof(fieldId));

    _eventRouter.Subscribe<TEventTopic, ReferenceCollectionFieldItemRemovedEventArgs, TPublishStrategy, TRaiseExecutorStrategy>(
      message => {
      Guard.ThrowIf.Variable.IsNull(message, nameof(message));

      return fieldId == message.EventArgs.ToFieldId;
    }, action);
  }
}
