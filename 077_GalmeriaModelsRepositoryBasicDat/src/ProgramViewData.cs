/*
 * Immutable view description holding an id, a name and a projection flag; rejecting a null name at
 * construction means Name is never null.
 */
using Galmeria.ModelsRepository.DataProvider;
using Guard;

namespace Galmeria.ModelsRepository.BasicData;

public sealed class ProgramViewData : IProgramViewData
{
    public ProgramViewData(ViewId viewId, string name, bool showProjection)
    {
        ThrowIf.Argument.IsNull(name);
        ViewId = viewId;
        Name = name;
        ShowProjection = showProjection;
    }

    public ViewId ViewId { get; }

    public string Name { get; }

    public bool ShowProjection { get; }
}
