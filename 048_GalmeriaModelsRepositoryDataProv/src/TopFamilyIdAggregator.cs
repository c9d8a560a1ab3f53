using System.Collections.Generic;

using Guard;

namespace Galmeria.ModelsRepository.DataProvider
{
	/// <summary>
	/// Вспомогательный класс, обеспечивающий агрегацию идентификаторов верхнего уровня
	/// для типов терминального и виртуального Family.
	/// </summary>
	public sealed class TopFamilyIdAggregator
	{
		/// <summary>
		/// Both id accessors and the factory must agree with FamilyId's shape: ids rebuilt by
		/// GetAllTopIds come from the leaf object id and the folder path leading to it.
		/// </summary>
		private readonly TopInstanceIdAggregator<FamilyId> _aggregator =
			new TopInstanceIdAggregator<FamilyId>(
				(repositoryObjectId, context) => new FamilyId(repositoryObjectId, context),
				id => id.DataObjectId,
				id => id.TopObjectId,
				id => id.ContextId);

		public void AggregateTopId(FamilyId id)
		{
			_aggregator.AggregateTopId(id);
		}

		/// <summary>
		/// Returns only the leaves of the tree, so an id whose folder was later aggregated itself
		/// is collapsed into that folder.
		/// </summary>
		public List<FamilyId> GetAllTopIds()
		{
			return _aggregator.GetAllTopIds();
		}
	}
}
