/*
 * Holds the view that a clone was taken from and writes it to, or reads it back from, a primitive
 * serializer. Deserialize consumes exactly the single view identifier that Serialize writes, so
 * the two must stay in step.
 */
using Galmeria.DataStream;
using Galmeria.ModelsRepository.DataProvider;
using Galmeria.ModelsRepository.DataProvider.Extensions;
using Guard;


namespace Galmeria.ModelsRepository.BasicData;

public sealed class CloningMetaData
{
    public CloningMetaData(ViewId sourceViewId)
    {
        SourceViewId = sourceViewId;
    }


    public ViewId SourceViewId { get; }


    public void Serialize(IPrimitiveSerializer serializer)
    {
        ThrowIf.Argument.IsNull(serializer, nameof(serializer));

        serializer.SerializeViewId(SourceViewId);
    }

    public static CloningMetaData Deserialize(IPrimitiveSerializer serializer)
    {
        ThrowIf.Argument.IsNull(serializer, nameof(serializer));

        var sourceViewId = serializer.DeserializeViewId();

        return new CloningMetaData(sourceViewId);
    }
}
