using Galmeria.ModelsRepository.DataProvider;
using Galmeria.ModelsRepository.Objects;
using Galmeria.Extensions;

namespace Galmeria.ModelsRepository.Implementation.ObjectsFactory;

/// <summary>
/// Описывает положение в обходе составного объекта для создания в него дочерних объектов
/// </summary>
internal sealed class ChildCreationStackRecord
{
  /// <summary>
  /// Список типов всех родительских объектов, необходим для обнаружения циклических объявлений в иерархии объектов
  /// </summary>
  public readonly HashSet<IDataDescriptor> UpperTypes;

  /// <summary>
  /// Экземпляры дескрипторов составных полей необходимые обойти для создания объектов.
  /// Дескрипторы расположены в порядке обратном порядку следования
  /// </summary>
  private readonly Stack<IDataReferenceFieldDescriptor> _childSingleFields;

  /// <summary>
  /// upperTypes is kept by reference, not copied; the caller must not change the set afterwards.
  /// </summary>
  internal ChildCreationStackRecord(HashSet<IDataDescriptor> upperTypes, RepositoryObjectId ownerId, IReadOnlyList<IDataReferenceFieldDescriptor> childFields, IReadOnlyRepositoryObject? cloneFrom)
  {
    Guard.ThrowIf.Argument.IsNull(ownerId);
    Guard.ThrowIf.Argument.IsNull(childFields);
    Guard.ThrowIf.Argument.IsNull(upperTypes);

    UpperTypes = upperTypes;
    OwnerId = ownerId;
    CloneFrom = cloneFrom;
    // Reversing before pushing makes Pop return fields in their declared order; for fields [f1,
    // f2, f3], f1 comes out first.
    _childSingleFields = new Stack<IDataReferenceFieldDescriptor>(childFields.Reverse());
  }

  /// <summary>
  /// Вытаскивает следующий дескриптор дочернего экземпляра с верхушки стека записей дескрипторов
  /// для определения того, что необходимо создать следующий дочерний экземпляр объекта
  /// </summary>
  internal IDataReferenceFieldDescriptor PopField()
  {
    // Throws InvalidOperationException when no fields remain; check IsEmpty first.
    return _childSingleFields.Pop();
  }

  /// <summary>
  /// Идентификатор объекта-владельца
  /// </summary>
  internal RepositoryObjectId OwnerId { get; }

  /// <summary>
  /// Если не null - новый экземпляр создается как копия предоставленного экземпляра
  /// </summary>
  public IReadOnlyRepositoryObject? CloneFrom { get; }

  /// <summary>
  /// Возвращает true, если все описатели дочерних экземпляров объекта (доступные через <see cref="PopField"/>
  /// извлечены из записи и создание экземпляров объектов для них завершено
  /// </summary>
  internal bool IsEmpty => _childSingleFields.IsEmpty();
}
