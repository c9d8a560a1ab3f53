using System.Text;
using Galmeria.ModelsRepository.DataProvider;
using Galmeria.ModelsRepository.Implementation.DataSchema;
using Galmeria.ModelsRepository.Objects;
using Galmeria.Extensions;

namespace Galmeria.ModelsRepository.Implementation.ObjectsFactory;

/// <summary>
/// Вспомогательный класс для обеспечения обхода составного объекта репозитория дочерних объектов во время
/// создания нового экземпляра верхнего объекта)
/// </summary>
internal sealed class ChildCreationStack
{
  /// <summary>
  /// стек записей данных обо всех объектах составного объекта для которых необходимо создать дочерние объекты
  /// </summary>
  private readonly Stack<ChildCreationStackRecord> _recordStack = new();

  /// <summary>
  /// Добавляет запись для объекта, для которого необходимо создать дочерние объекты
  /// </summary>
  /// <param name="instanceDescriptor">описатель родительского экземпляра объекта</param>
  /// <param name="ownerId">идентификатор родительского объекта, для которого создаются объекты</param>
  /// <param name="childFields">список полей дочернего экземпляра для которых необходимо создать дочерние экземпляры объектов</param>
  /// <param name="cloneFrom">Если не null - новый экземпляр создается как копия предоставленного экземпляра</param>
  internal void Add(IDataDescriptor instanceDescriptor,
      RepositoryObjectId ownerId,
      IReadOnlyList<IDataReferenceFieldDescriptor> childFields,
      IReadOnlyRepositoryObject? cloneFrom)
  {
    // Checks run before the early return, so null arguments throw even when no child fields are
    // given.
    Guard.ThrowIf.Argument.IsNull(ownerId);
    Guard.ThrowIf.Argument.IsNull(childFields);
    Guard.ThrowIf.Argument.IsNull(instanceDescriptor);

    // Objects without ownership fields get no record, which also keeps their type out of the
    // recursion check for deeper levels.
    if (childFields.Count == 0)
    {
      // Для объекта не определено ни одного составного поля - нет необходимости добавлять запись
      return;
    }

    // Each record gets its own set, a copy of the parent's plus this type, so types from finished
    // sibling branches never cause a false recursion error.
    var upperTypes = new HashSet<IDataDescriptor>();
    if (!IsEmpty)
    {
      upperTypes.UnionWith(Peek().UpperTypes);
    }

    // A type met again among its own ancestors would nest without end; for example A owns B and B
    // owns A gives A, B, A.
    if (upperTypes.Contains(instanceDescriptor))
    {
      // обнаружена рекурсия
      throw new RecursiveNestingException(GetRecursiveNestingPath(upperTypes, instanceDescriptor));
    }

    upperTypes.Add(instanceDescriptor);

    // Добавляем запись в стек
    _recordStack.Push(new ChildCreationStackRecord(upperTypes, ownerId, childFields, cloneFrom));
  }

  /// <summary>
  /// Формирует наглядный путь рекурсии из рекурсивных типов объекта
  /// </summary>
  /// <param name="dataDescriptors">типы порожденного объекта в пути рекурсии</param>
  /// <param name="recursiveDescriptor">тип порожденного объекта, продолжающий рекурсивный цикл</param>
  private string GetRecursiveNestingPath(HashSet<IDataDescriptor> dataDescriptors, IDataDescriptor recursiveDescriptor)
  {
    var pathBuilder = new StringBuilder();
    // HashSet order is not guaranteed, so the path lists the types involved but not always in
    // nesting order.
    foreach (var @dataDescriptor in dataDescriptors)
    {
      pathBuilder.AppendLine(@dataDescriptor.DataTypeId.ToString());
    }

    pathBuilder.AppendLine(recursiveDescriptor.DataTypeId.ToString());

    return pathBuilder.ToString();
  }

  /// <summary>
  /// Идентификатор объекта-владельца составного объекта, для которого ищется порожденный экземпляр 
  /// </summary>
  internal RepositoryObjectId OwnerId => Peek().OwnerId;

  /// <summary>
  /// Извлекает следующий дескриптор дочернего объекта, для которого будет создаваться экземпляр
  /// </summary>
  internal IDataReferenceFieldDescriptor PopChildField()
  {
    // Throws if the stack is empty or the top record has no fields left; callers must call
    // PopEmptyRecords after each Add.
    var record = Peek();
    return record.PopField();
  }

  /// <summary>
  /// Если не null - новый экземпляр создается как копия предоставленного экземпляра
  /// </summary>
  internal IReadOnlyRepositoryObject? CloneFrom => Peek().CloneFrom;

  /// <summary>
  /// Удаляет из стека все записи пустых составных объектов (не имеющих дочерных составных полей)
  /// </summary>
  public void PopEmptyRecords()
  {
    // After this loop the top record, if any, always has a field left to pop.
    while (!IsEmpty)
    {
      var record = Peek();
      if (record.IsEmpty)
      {
        _recordStack.Pop();
        continue;
      }

      break;
    }
  }

  /// <summary>
  /// Извлекает описатель последнего добавленного в стек экземпляра объекта
  /// </summary>
  private ChildCreationStackRecord Peek()
  {
    return _recordStack.Peek();
  }

  /// <summary>
  /// Возвращает true, если в стеке отсутствуют записи
  /// </summary>
  internal bool IsEmpty => _recordStack.IsEmpty();
}
