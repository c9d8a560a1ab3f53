/*
 * Value pair of a family type and its PresenceType, used as one member of a description.
 */
namespace Galmeria.ModelsRepository.PredefinedFamilies.ProductDescriptionDeclarations.Subscriptions;

public record struct DescriptionMember(
  Type FamilyType,
  PresenceType PresenceType);
