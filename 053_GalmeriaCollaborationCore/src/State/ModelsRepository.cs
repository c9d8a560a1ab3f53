/*
 * Runs operations against the shared repository state, giving each one a result builder that
 * collects revert entries in one reused list. If the operation throws, the builder's fallback runs
 * before the exception propagates, and the list is always cleared afterwards.
 */
using Galmeria.Collaboration.Core.Operations;
using Galmeria.Collaboration.Core.Result;
using Galmeria.Core.Container.Attributes;
using Galmeria.Core.Container.ProjectScope;
using Galmeria.ModelsRepository.DataProvider;
using Guard;

namespace Galmeria.Collaboration.Core.State
{
	[InstancePerMatchingLifetimeScope(typeof(IDataProviderLifetimeTag))]
	internal sealed class ModelsRepository : IModelsRepository
	{
		private readonly IRepositoryStateInternal _repositoryState;
		private readonly IOperationRevertRegistry _revertRegistry;
		/// <summary>
		/// One list is shared by every ApplyOperation call and emptied in the finally block, so
		/// entries from one operation never carry into the next, and calls must not overlap.
		/// </summary>
		private readonly List<StateChangeRevert> _reusableReverts = new();

		public ModelsRepository(IRepositoryStateInternal repositoryState, IOperationRevertRegistry revertRegistry)
		{
			ThrowIf.Argument.IsNull(revertRegistry, nameof(revertRegistry));
			ThrowIf.Argument.IsNull(repositoryState, nameof(repositoryState));
			_repositoryState = repositoryState;
			_revertRegistry = revertRegistry;
		}

		/// <summary>
		/// Выполняет указанную операцию
		/// </summary>
		/// <param name="operation">Операция, которую необходимо выполнить</param>
		/// <returns>Результат выполнения операции</returns>
		public OperationResult ApplyOperation(Operation operation)
		{
			ThrowIf.Argument.IsNull(operation, nameof(operation));
			OperationResultBuilder operationResult = new(_revertRegistry, _reusableReverts);
			try
			{
				return operation.Apply(_repositoryState, operationResult);
			}
			catch
			{
				// The bare throw rethrows the original exception after fallback, keeping its stack
				// trace.
				operationResult.Fallback();
				throw;
			}
			finally
			{
				_reusableReverts.Clear();
			}
		}

		/// <summary>
		/// Состояние репозитория моделей
		/// </summary>
		public IRepositoryState RepositoryState => _repositoryState;
	}
}
