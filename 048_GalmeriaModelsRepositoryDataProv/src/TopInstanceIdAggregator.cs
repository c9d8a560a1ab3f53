using System.Collections.Generic;

#nullable enable

namespace Galmeria.ModelsRepository.DataProvider
{
	/// <summary>
	/// Вспомогательный класс, обеспечивающий быструю агрегацию идентификаторов
	/// верхнего уровня для типов терминального и виртуального Instance.
	/// </summary>
	internal sealed class TopInstanceIdAggregator
	{
		/// <summary>
		/// Same wiring as for families; the shared generic tree does all the work.
		/// </summary>
		private readonly TopInstanceIdAggregator<InstanceId> _aggregator =
			new TopInstanceIdAggregator<InstanceId>(
				(repositoryObjectId, context) => new InstanceId(repositoryObjectId, context),
				id => id.DataObjectId,
				id => id.TopObjectId,
				id => id.ContextId);

		public void AggregateTopId(InstanceId id)
		{
			_aggregator.AggregateTopId(id);
		}

		/// <summary>
		/// Only leaf nodes come back; nested ids covered by a higher aggregated id are dropped.
		/// </summary>
		public List<InstanceId> GetAllTopIds()
		{
			return _aggregator.GetAllTopIds();
		}
	}
}
