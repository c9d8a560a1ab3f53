/*
 * Typed evaluation result; the covariant T lets a value of a derived type pass as one of its base
 * type.
 */
namespace Galmeria.ModelsRepository.ObjectsProperties
{
    public interface IPropertyInstanceValue<out T> : IPropertyInstanceValue
    {
        new T Value { get; }
    }
}
