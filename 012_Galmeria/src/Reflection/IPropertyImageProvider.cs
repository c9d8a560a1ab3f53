/*
 * Picks an image per object and property name, so one provider can serve many properties.
 */
namespace Galmeria.Reflection {
    public interface IPropertyImageProvider {
        System.Enum GetImage(object obj, string propertyName);
    }
}
