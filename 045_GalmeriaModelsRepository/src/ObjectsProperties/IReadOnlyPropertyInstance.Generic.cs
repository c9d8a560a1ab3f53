/*
 * Typed read-only instance whose Evaluate hides the untyped one to return a typed value.
 */
namespace Galmeria.ModelsRepository.ObjectsProperties
{
    public interface IReadOnlyPropertyInstance<out T> : IReadOnlyPropertyInstance, IPropertyInstanceBase
    {
        new IPropertyInstanceValue<T> Evaluate();
    }
}
