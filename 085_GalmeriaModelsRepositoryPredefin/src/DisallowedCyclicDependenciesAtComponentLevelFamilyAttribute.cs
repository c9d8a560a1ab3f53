/*
 * Marker attribute with no data that may be placed only on interfaces.
 */
namespace Galmeria.ModelsRepository.PredefinedFamilies;

[AttributeUsage(AttributeTargets.Interface)]
public sealed class DisallowedCyclicDependenciesAtComponentLevelFamilyAttribute : Attribute { }
