using Galmeria.ModelsRepository.DataProvider;
using Galmeria.Extensions;

using FamilyId = Galmeria.ModelsRepository.DataProvider.FamilyId; // Для разрешения неоднозначности

namespace Galmeria.ModelsRepository.Implementation.Events;

/// <summary>
/// Maps each value source field to a context tree of the fields that depend on it, so a change can
/// be spread to every dependent value, including ones in nested contexts.
/// </summary>
internal sealed class PropertyDependenciesMap
{
  private readonly Dictionary<RepositoryObjectFieldId, ConcurrentContextTree<List<InstanceFieldId>>> _dependencies
    = new();

  /// <summary>
  /// Устанавливает зависимость свойства, указывая, что <paramref name="dependentProperty"/>
  /// зависит от <paramref name="valueSource"/>.
  /// </summary>
  public void SetPropertyDependent(
    InstanceFieldId dependentProperty,
    InstanceFieldId valueSource)
  {
    // The tree is keyed by the source field without its context; the context path selects the node
    // inside the tree.
    var contextTree = _dependencies.GetOrAdd(
      valueSource.GetRepositoryObjectFieldId(),
      () => new ConcurrentContextTree<List<InstanceFieldId>>());

    contextTree.UpdateContextDataWithPossibleCreating(
      valueSource.FamilyId.ContextId,
      static (context, data)
        => {
        // The first dependency at a context creates the list; duplicates are not checked, so
        // registering the same pair twice stores it twice.
        var list = data ?? [];
        list.Add(context);

        return list;
      },
      dependentProperty);
  }

  /// <summary>
  /// Удаляет зависимость свойства, указывая, что <paramref name="dependentProperty"/>
  /// больше не зависит от <paramref name="valueSource"/>.
  /// </summary>
  /// <param name="dependentProperty">Свойство, которое больше не зависит от источника.</param>
  /// <param name="valueSource">Источник свойства.</param>
  public bool RemovePropertyDependency(
    InstanceFieldId dependentProperty,
    InstanceFieldId valueSource)
  {
    var rootFieldId = valueSource.GetRepositoryObjectFieldId();

    if (_dependencies.TryGetValue(rootFieldId, out var contextTree)) {
      var itemRemoved = false;

      // When the last dependent at a context is removed the node is dropped, and a true result
      // means the whole tree is empty, so its key is removed too.
      if (contextTree.UpdateContextDataWithPossibleRemoving(
            valueSource.FamilyId.ContextId,
            (dependentProperties) => {
        Guard.ThrowIf.Argument.IsNull(dependentProperties, nameof(dependentProperties));
        // Remove drops only one entry, so a pair registered twice needs two removals.
        itemRemoved = dependentProperties.Remove(dependentProperty);

        return dependentProperties.Count != 0 ? dependentProperties : null;
      }))
        _dependencies.Remove(rootFieldId);

      return itemRemoved;
    }

    return false;
  }

  /// <summary>
  /// Получает множество всех транзитивных зависимостей поля <paramref name="originalFieldId"/>.
  /// </summary>
  /// <returns>
  /// Множество зависимых полей, включающее и само поле <paramref name="originalFieldId"/>.
  /// </returns>
  public HashSet<InstanceFieldId> GetAllTransitiveDependencies(InstanceFieldId originalFieldId)
  {
    // The result set also acts as the visited set, so cycles in the dependency graph end instead
    // of looping.
    var result = new HashSet<InstanceFieldId>();
    var stack = new Stack<(InstanceFieldId fieldId, int depth)>();
    stack.Push((originalFieldId, 0));

    while (stack.Count != 0) {
      var (fieldId, depth) = stack.Pop();
      // Number of path parts from the root down to the family of the field being expanded;
      // dependents found above this depth belong to an outer context and must be shifted.
      var originalContextRootPathPartCount = fieldId.FamilyId.ContextId.RootPathId.Length; // Кол-во элементов, соответствующих части контекста от корня и до семейства, которому принадлежит изначальное поле
      
      if (result.Add(fieldId) &&
          _dependencies.TryGetValue(fieldId.GetRepositoryObjectFieldId(), out var contextTree)) {
        contextTree.TraverseSubtreeWithData(
          fieldId.FamilyId.ContextId,
          static (ctx, depth, dependencies) => {
          Guard.ThrowIf.Argument.IsNull(dependencies, nameof(dependencies));

          // A dependency stored at a shallower node was registered relative to an outer context,
          // so its family id is rebased onto the popped field's context path, trimmed by the depth
          // reached.
          if (depth < ctx.originalContextRootPathPartCount) {
            var offsetContextRootPath = ctx.fieldId.FamilyId.ContextId.TrimTail(depth);

            foreach (var dependent in dependencies) {
              var adaptedDependent = new InstanceFieldId(
                dependent.FamilyId.AppendToTop(offsetContextRootPath), dependent.DataFieldId);
              ctx.stack.Push((adaptedDependent, offsetContextRootPath.RootPathId.Length));
            }
          }
          else {
            // At or below the field's own context the stored ids are already absolute and are
            // pushed unchanged.
            foreach (var dependent in dependencies)
              ctx.stack.Push((dependent, 0));
          }
        },
          traverseBreaker: static (ctx, depth) => {
          // The whole subtree is always walked; no branch is cut short.
          return false;
        },
          callContext: (stack, fieldId, originalContextRootPathPartCount, depth));
      }
    }

    return result;
  }
}
