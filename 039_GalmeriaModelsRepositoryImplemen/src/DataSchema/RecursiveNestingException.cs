/*
 * Serializable exception built from a caller-supplied message; a null message is rejected.
 */
namespace Galmeria.ModelsRepository.Implementation.DataSchema;

[Serializable]
public sealed class RecursiveNestingException: Exception
{
	public RecursiveNestingException(string message) : base(message)
	{
		Guard.ThrowIf.Argument.IsNull(message, nameof(message));
	}
}
