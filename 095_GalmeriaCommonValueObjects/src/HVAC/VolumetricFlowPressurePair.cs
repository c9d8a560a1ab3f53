using Galmeria.Common.ValueObjects.Common;
using Galmeria.Common.ValueObjects.HVAC;

namespace Galmeria.HVAC.ValueObjects;

/// <summary>
/// A volumetric flow and the pressure at that flow.
/// </summary>
public sealed record VolumetricFlowPressurePair(VolumetricFlow VolumetricFlow, Pressure Pressure);
