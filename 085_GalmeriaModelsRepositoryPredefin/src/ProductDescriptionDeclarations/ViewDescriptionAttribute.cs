/*
 * Marker attribute with no data, allowed on interfaces only.
 */
namespace Galmeria.ModelsRepository.PredefinedFamilies.ProductDescriptionDeclarations;

[AttributeUsage(AttributeTargets.Interface)]
public sealed class ViewDescriptionAttribute : Attribute { }
