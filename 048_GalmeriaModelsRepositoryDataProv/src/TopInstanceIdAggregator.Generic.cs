using System;
using System.Collections.Generic;

using Guard;

#nullable enable

namespace Galmeria.ModelsRepository.DataProvider
{
	/// <summary>
	/// Вспомогательный класс, обеспечивающий агрегацию идентификаторов верхнего уровня
	/// для типов терминального и виртуального Instance и Family и GenericInstance и GenericFamily.
	/// </summary>
	internal sealed class TopInstanceIdAggregator<TId>
		where TId : struct
	{
		private readonly Func<RepositoryObjectId, InstanceContextId, TId> _idFactory;
		private readonly Func<TId, RepositoryObjectId> _currentRepositoryObjectIdProvider;
		private readonly Func<TId, RepositoryObjectId> _topRepositoryObjectIdProvider;
		private readonly Func<TId, InstanceContextId> _contextProvider;

		private readonly Node _rootNode = new Node();

		public TopInstanceIdAggregator(
			Func<RepositoryObjectId, InstanceContextId, TId> idFactory,
			Func<TId, RepositoryObjectId> currentRepositoryObjectIdProvider,
			Func<TId, RepositoryObjectId> topRepositoryObjectIdProvider,
			Func<TId, InstanceContextId> contextProvider)
		{
			Guard.ThrowIf.Argument.IsNull(idFactory);
			Guard.ThrowIf.Argument.IsNull(currentRepositoryObjectIdProvider);
			Guard.ThrowIf.Argument.IsNull(topRepositoryObjectIdProvider);
			Guard.ThrowIf.Argument.IsNull(contextProvider);

			_idFactory = idFactory;
			_currentRepositoryObjectIdProvider = currentRepositoryObjectIdProvider;
			_topRepositoryObjectIdProvider = topRepositoryObjectIdProvider;
			_contextProvider = contextProvider;
		}

		/// <summary>
		/// Inserts id into a tree keyed by top object, then by each folder of the context root path
		/// after the first, then by the object itself. A node with no children means "everything
		/// below is covered", so an existing empty node absorbs any deeper id.
		/// </summary>
		public void AggregateTopId(TId id)
		{
			var isNewBranch = false;
			var topObjectId = _topRepositoryObjectIdProvider(id);

			// Remembers whether the top branch is fresh; only a fresh branch or a node that
			// already has children may grow, since an existing childless node already covers
			// everything beneath it.
			if (!_rootNode.NestedNodes.TryGetValue(topObjectId, out var currentNode))
			{
				isNewBranch = true;
				currentNode = _rootNode.CreateNewNode(topObjectId);
			}

			var rootPathId = _contextProvider(id).RootPathId;

			// An empty root path means id is the top object itself, so its node becomes a leaf
			// covering the whole branch.
			if (rootPathId.Length == 0)
			{
				// Данные экземпляра-папки TOP объекта идентификатора id только что добавлены
				// в БД (они должны были уже там быть, иначе бы полетела ошибка ссылочной целостности в БД),
				// тогда, соответственно, ссылок на данный объект из объектов, лежащих в этой папке, тоже быть не может,
				// так как в БД у нас не хранится структура вложенных папок по нашим объектам, а есть лишь
				// само отношение вложенности. Таким образом, у нас уже точно не осталось данных экземпляров
				// хоста, данных экземпляров под-папок и экземпляров-ссылок для объектов, лежащих в данной папке и
				// только одна папка - нам нет смысла удерживать структуру пустых папок под данной.

				currentNode.NestedNodes.Clear();
				return;
			}

			// The first path element is skipped because it is the top object already matched by
			// the first tree level.
			foreach (var repositoryObjectId in rootPathId.Forward().Skip(1))
			{
				if (currentNode.NestedNodes.TryGetValue(repositoryObjectId, out var node))
				{
					currentNode = node;
					continue;
				}

				if (isNewBranch || currentNode.NestedNodes.Count > 0)
				{
					isNewBranch = true;
					currentNode = currentNode.CreateNewNode(repositoryObjectId);
					continue;
				}

				// An existing childless node on the path already covers this id, so nothing is
				// added.
				return;
			}

			var currentObjectRepositoryId = _currentRepositoryObjectIdProvider(id);

			// The object is already a node on this path, so it turns into a leaf and drops the
			// now-covered subtree.
			if (currentNode.NestedNodes.TryGetValue(currentObjectRepositoryId, out var instanceNode))
			{
				// Данные экземпляра-объекта idTop только что добавлены в БД.
				// Значит, данные экземпляра-хоста ссылки на данный объект, должны были уже там быть, иначе бы полетела 
				// ошибка ссылочной целостности в БД. Тогда, соответственно, ссылок на данный объект из объектов, лежащих
				// в экземпляре-папке хоста данной ссылки, тоже не может быть, так как в БД у нас не хранится структура
				// вложенных папок по нашим объектам, а есть лишь само отношение вложенности. Таким образом, у нас уже 
				// точно не осталось данных экземпляров хоста, данных экземпляров под-папок и экземпляров-ссылок для объектов,
				// лежащих в данной папке, и только одна папка - нам нет смысла удерживать структуру пустых папок под данной.

				instanceNode.NestedNodes.Clear();
				return;
			}

			if (isNewBranch || currentNode.NestedNodes.Count > 0)
			{
				// Так как всем ветвям дерева мы стартуем с корня (с первой папки в contextId),
				// то либо это новая ветка (и мы её создаём) или же раньше была добавлена только некоторая часть данной
				// ветки при обработке других сущностей удовлетворяющих условию поиска.
				// Если подобный узел ранее уже был добавлен - то ничего не делаем

				currentNode.CreateNewNode(currentObjectRepositoryId);
			}
		}

		/// <summary>
		/// Depth-first walk that rebuilds one id per leaf. The context path is the chain of node
		/// keys above the leaf, starting empty at the top level. Example: top A, folder B, object C
		/// gives id C with path A, B. Order follows the stack and dictionary, not insertion. Empty
		/// when nothing has been aggregated.
		/// </summary>
		public List<TId> GetAllTopIds()
		{
			var result = new List<TId>();

			var nodesToProcess = new Stack<(Node node, RepositoryObjectId repositoryId, ContextPath contextPath)>();

			foreach (var nestedNode in _rootNode.NestedNodes)
			{
				nodesToProcess.Push((nestedNode.Value, nestedNode.Key, ContextPath.EmptyContextPath));
			}

			while (nodesToProcess.Count > 0)
			{
				var (node, currentRepositoryId, currentContextPath) = nodesToProcess.Pop();

				var nestedNodes = node.NestedNodes;

				// A leaf is a covering id; inner nodes only carry path segments.
				if (nestedNodes.Count == 0)
				{
					var id = _idFactory(currentRepositoryId, new InstanceContextId(in currentContextPath));

					result.Add(id);
				}
				else
				{
					foreach (var nestedNode in nestedNodes)
					{
						// PushToTail appends the current key, so the path for the child ends with
						// its parent.
						nodesToProcess.Push((nestedNode.Value, nestedNode.Key, currentContextPath.PushToTail(currentRepositoryId)));
					}
				}
			}

			return result;
		}

		private sealed class Node
		{
			public readonly Dictionary<RepositoryObjectId, Node> NestedNodes = new Dictionary<RepositoryObjectId, Node>();

			public Node CreateNewNode(RepositoryObjectId repositoryObjectId)
			{
				Guard.ThrowIf.Argument.IsNull(repositoryObjectId);

				var result = new Node();
				// Dictionary.Add throws on a duplicate key, so callers create a node only after a
				// failed lookup.
				NestedNodes.Add(repositoryObjectId, result);

				return result;
			}
		}
	}
}
