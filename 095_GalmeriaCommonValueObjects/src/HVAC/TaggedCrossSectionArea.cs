using Galmeria.Common.ValueObjects.Common;

namespace Galmeria.HVAC.ValueObjects;

/// <summary>
/// A cross-section area tagged with the connection point it belongs to.
/// </summary>
public sealed record TaggedCrossSectionArea(Area CrossSectionArea, ConnectionPointTag Tag);
