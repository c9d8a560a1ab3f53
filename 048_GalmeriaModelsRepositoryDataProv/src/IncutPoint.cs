using Galmeria.Common.ValueObjects.Common;

namespace Galmeria.ModelsRepository.DataProvider;

/// <summary>
/// A point where a connected product instance cuts into a surface.
/// </summary>
public readonly record struct IncutPoint(ProductInstanceId ConnectionId, Position3D Position);
