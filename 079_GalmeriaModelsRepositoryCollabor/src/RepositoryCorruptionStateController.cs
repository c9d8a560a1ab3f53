namespace Galmeria.ModelsRepository.CollaborationDataProvider
{
	/// <summary>
	/// Remembers that a change of the model could not be completed nor reverted, so the model no longer matches its transactions.
	/// </summary>
	internal sealed class RepositoryCorruptionStateController
	{
		private volatile bool _isCorrupted;

		public bool IsCorrupted => _isCorrupted;

		public void SetCorrupted()
		{
			_isCorrupted = true;
		}
	}
}
