/*
 * Typed property instance: its setters take T, Evaluate returns a typed value, and ToReadOnly
 * hides the untyped version.
 */
namespace Galmeria.ModelsRepository.ObjectsProperties
{
    public interface IPropertyInstance<T> : IPropertyInstance, IPropertyInstanceBase
    {
        void SetValue(T newValue);

        void SetValueIgnoringLock(T newValue);

        void SetTransientValue(T newValue);

        IPropertyInstanceValue<T> Evaluate();

        new IReadOnlyPropertyInstance<T> ToReadOnly();
    }
}
