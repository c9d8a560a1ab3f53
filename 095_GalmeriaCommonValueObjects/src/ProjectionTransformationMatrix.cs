using Galmeria.Common.ValueObjects.Common;

namespace Galmeria.CommonValueObjects;

/// <summary>
/// The transformation that projects a model onto a view.
/// </summary>
public sealed record ProjectionTransformationMatrix(TransformationMatrixStruct Matrix)
{
    public static readonly ProjectionTransformationMatrix Identity = new(TransformationMatrixStruct.Identity);
}
