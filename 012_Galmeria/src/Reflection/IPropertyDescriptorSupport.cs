/*
 * Supplies the display name shown for a property descriptor.
 */
namespace Galmeria.Reflection {
    public interface IPropertyDescriptorSupport {
        string DisplayName { get; }
    }
}
