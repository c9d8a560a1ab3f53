/*
 * Supplies an enum-keyed image for a property descriptor.
 */
namespace Galmeria.Reflection {
    public interface IPropertyDescriptorImageProvider {
        System.Enum Image { get; }
    }
}
