/*
 * Describes the parameters of a connection point: profile, width, height and alignment slot count.
 * Each maps to a parameter in the ConnectionPoint group.
 */
using Galmeria.ModelsRepository.DataProvider;
using Galmeria.ModelsRepository.PredefinedFamilies;
using Galmeria.Common.ValueObjects.Common;

namespace Galmeria.ModelsRepository.BasicData;

public interface IConnectionPoint
{
    [FamilyProperty(nameof(Profile), "ConnectionPointProfile", "ConnectionPoint")]
    PipeProfileType Profile { get; }

    [FamilyProperty(nameof(Width), "ConnectionPointWidth", "ConnectionPoint")]
    Length Width { get; }

    [FamilyProperty(nameof(Height), "ConnectionPointHeight", "ConnectionPoint")]
    Length Height { get; }

    /// <summary>
    /// The slot count is unsigned, so it cannot be negative. Its clarification comes from
    /// ConnectionPointSlotClarification.
    /// </summary>
    [FamilyProperty(nameof(AlignmentSlotCount), "AlignmentSlotCount", "ConnectionPoint",
        ClarificationProperty = "ConnectionPointSlotClarification")]
    uint AlignmentSlotCount { get; }
}
