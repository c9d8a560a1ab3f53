namespace Galmeria.Container {

	/// <summary>
	/// A lifetime that its creator disposes.
	/// </summary>
	public interface INestedLifetime : ILifetime, IDisposable, IAsyncDisposable {
	}
}
