using Galmeria.Common.ValueObjects.Common;

namespace Galmeria.ModelsRepository.DataProvider;

/// <summary>
/// A connection point of a parametric graphic: where it sits and the profile it connects with.
/// </summary>
public sealed record ConnectionPointInfo(
    TransformationMatrix Transformation,
    PipeProfileType ProfileType,
    Length Width,
    Length Height);
