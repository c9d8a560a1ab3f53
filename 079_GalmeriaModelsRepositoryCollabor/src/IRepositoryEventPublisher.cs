using Galmeria.ModelsRepository.DataProvider;

namespace Galmeria.ModelsRepository.CollaborationDataProvider
{
	/// <summary>
	/// Tells the reactors of the data provider about changes of the model, the VCS state and the local changes list.
	/// </summary>
	internal interface IRepositoryEventPublisher
	{
		void PublishChanges( IReadOnlyList<ChangeDescription> changeDescriptions );

		void PublishVCSChanged();

		void PublishLocalChangesListChanged();
	}
}
