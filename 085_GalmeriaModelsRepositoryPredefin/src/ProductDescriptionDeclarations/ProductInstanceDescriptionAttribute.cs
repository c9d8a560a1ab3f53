/*
 * Interface-only marker attribute that carries no data.
 */
namespace Galmeria.ModelsRepository.PredefinedFamilies.ProductDescriptionDeclarations;

[AttributeUsage(AttributeTargets.Interface)]
public sealed class ProductInstanceDescriptionAttribute : Attribute { }
