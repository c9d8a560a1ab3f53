/*
 * Class-only marker attribute. The initializer registrator collects the types carrying it.
 */
namespace Galmeria.ModelsRepository.PredefinedFamilies;

[AttributeUsage(AttributeTargets.Class)]
public sealed class PredefinedFamilyInitializerAttribute : Attribute { }
