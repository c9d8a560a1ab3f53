/*
 * Describes one cloning of several sources into a destination product, optionally tied to a source
 * view and a destination view. Both public constructors funnel into the private one. The first
 * leaves both views null; the second takes the destination product from the destination view's
 * ModelId. SubstituteSourcesWith returns a copy with new sources and the other three values kept.
 */
using Galmeria.Collections.WriteProtected.Constant.List;
using Galmeria.ModelsRepository.DataProvider;


namespace Galmeria.ModelsRepository.BasicData;

public readonly struct CloningMultipleObjectsInfo
{
    public CloningMultipleObjectsInfo(ConstantList<CloneSourceInfo> sources, ModelId destinationProduct)
        : this(sources, destinationProduct, null, null)
    {
        // This check runs after the chained constructor has assigned the fields, but it still
        // throws before the caller receives an instance built on a default list.
        Guard.ThrowIf.Argument.IsStructNotInitialized(sources.IsValid, nameof(sources));
    }

    public CloningMultipleObjectsInfo(
        ConstantList<CloneSourceInfo> sources,
        ViewId? sourceViewId,
        ViewId destinationViewId)
        : this(sources, destinationViewId.ModelId, sourceViewId, destinationViewId)
    {
        Guard.ThrowIf.Argument.IsStructNotInitialized(sources.IsValid, nameof(sources));
    }

    private CloningMultipleObjectsInfo(
        ConstantList<CloneSourceInfo> sources,
        ModelId destinationProduct,
        ViewId? sourceViewId,
        ViewId? destinationViewId)
    {
        Sources = sources;
        DestinationProduct = destinationProduct;
        SourceViewId = sourceViewId;
        DestinationViewId = destinationViewId;
    }


    public ConstantList<CloneSourceInfo> Sources { get; }

    public ModelId DestinationProduct { get; }

    public ViewId? SourceViewId { get; }

    public ViewId? DestinationViewId { get; }


    public CloningMultipleObjectsInfo SubstituteSourcesWith(
        ConstantList<CloneSourceInfo> sources)
    {
        Guard.ThrowIf.Argument.IsStructNotInitialized(sources.IsValid, nameof(sources));

        return new CloningMultipleObjectsInfo(
            sources,
            DestinationProduct,
            SourceViewId,
            DestinationViewId);
    }
}
