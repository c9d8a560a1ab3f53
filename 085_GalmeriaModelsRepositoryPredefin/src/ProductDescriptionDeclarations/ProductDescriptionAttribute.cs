/*
 * Marker attribute with no data, allowed only on interfaces.
 */
namespace Galmeria.ModelsRepository.PredefinedFamilies.ProductDescriptionDeclarations;

[AttributeUsage(AttributeTargets.Interface)]
public sealed class ProductDescriptionAttribute : Attribute { }
