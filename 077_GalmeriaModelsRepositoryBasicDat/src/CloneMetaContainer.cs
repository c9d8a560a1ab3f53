/*
 * Wraps one source view id and round-trips it through a primitive serializer, writing and reading
 * it as a single view id value.
 */
using Galmeria.DataStream;
using Galmeria.ModelsRepository.DataProvider;
using Galmeria.ModelsRepository.DataProvider.Extensions;

namespace Galmeria.ModelsRepository.BasicData;

public sealed class CloneMetaContainer
{
	public CloneMetaContainer(ViewId sourceViewId)
	{
		SourceViewId = sourceViewId;
	}

	public ViewId SourceViewId { get; }

	public void Serialize(IPrimitiveSerializer serializer)
	{
		Guard.ThrowIf.Argument.IsNull(serializer, nameof(serializer));

		serializer.SerializeViewId(SourceViewId);
	}

	/// <summary>
	/// Reads back only what Serialize writes, so any field added to one must be added to the other
	/// in the same order.
	/// </summary>
	public static CloneMetaContainer Deserialize(IPrimitiveSerializer serializer)
	{
		Guard.ThrowIf.Argument.IsNull(serializer, nameof(serializer));

		return new CloneMetaContainer(
			serializer.DeserializeViewId());
	}
}
