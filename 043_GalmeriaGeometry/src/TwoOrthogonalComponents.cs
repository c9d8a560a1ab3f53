/*
 * Pairs two space vectors; nothing here checks that they are orthogonal.
 */
using Galmeria.Common.ValueObjects.Common;

namespace Galmeria.Geometry;

public readonly record struct TwoOrthogonalComponents(
    SpaceVector ProjectionOntoElement,
    SpaceVector PerpendicularToElement);
