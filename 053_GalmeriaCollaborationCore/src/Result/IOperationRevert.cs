namespace Galmeria.Collaboration.Core.Result;

/// <summary>
/// Operation revert.
/// </summary>
public interface IOperationRevert
{
	/// <summary>
	/// Reverts operation.
	/// </summary>
	void Revert();
}
