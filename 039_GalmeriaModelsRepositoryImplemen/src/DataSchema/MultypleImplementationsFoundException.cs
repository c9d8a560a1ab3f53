/*
 * Serializable exception built from a caller-supplied, non-localized message; the constructor
 * rejects a null message through the argument guard.
 */
using System.ComponentModel;

namespace Galmeria.ModelsRepository.Implementation.DataSchema;

/// <summary>Реализации в репозитории типов файлов больше одной</summary>
[Serializable]
public sealed class MultypleImplementationsFoundException: Exception
{
	public MultypleImplementationsFoundException([Localizable(false)] string message) : base(message)
	{
		Guard.ThrowIf.Argument.IsNull(message, nameof(message));
	}
}
