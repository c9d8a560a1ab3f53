/*
 * Immutable product record exposing an id, a name and its list of views through
 * IProgramProductData.
 */
using Galmeria.ModelsRepository.DataProvider;
using Galmeria.Collections.WriteProtected.Constant.List;
using Guard;

namespace Galmeria.ModelsRepository.BasicData;

public sealed class ProgramProductData : IProgramProductData
{
    public ProgramProductData(
        ProductId productId,
        string name,
        ConstantList<IProgramViewData> views)
    {
        // The views list is checked through its IsValid flag rather than for null, which rejects
        // an uninitialized list before any field is set.
        ThrowIf.Argument.IsStructNotInitialized(views.IsValid);
        ThrowIf.Argument.IsNull(name);
        ProductId = productId;
        Name = name;
        Views = views;
    }

    public ProductId ProductId { get; }

    public string Name { get; }

    public ConstantList<IProgramViewData> Views { get; }
}
