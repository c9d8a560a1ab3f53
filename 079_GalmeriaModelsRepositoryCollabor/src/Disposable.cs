using Galmeria.Scaffolding;

namespace Galmeria.ModelsRepository.CollaborationDataProvider
{
	/// <summary>
	/// <see cref="BaseDisposable"/> with the <see cref="ThrowIfDisposed"/> these classes call.
	/// Stand-in until 062's BaseDisposable offers ThrowIfDisposed (repository-core.md a8); then derive from it again.
	/// </summary>
	internal abstract class Disposable: BaseDisposable
	{
		private volatile bool _isDisposed;

		protected void ThrowIfDisposed()
		{
			ObjectDisposedException.ThrowIf( _isDisposed, this );
		}

		protected override void Dispose( bool disposing )
		{
			_isDisposed = true;
			base.Dispose( disposing );
		}
	}
}
