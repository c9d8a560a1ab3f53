/*
 * Marker attribute with no data, restricted to classes.
 */
namespace Galmeria.ModelsRepository.PredefinedFamilies.ProductDescriptionDeclarations;

[AttributeUsage(AttributeTargets.Class)]
public sealed class GeneratedDescriptionImplementationAttribute : Attribute { }
