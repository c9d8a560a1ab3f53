/*
 * Untyped read-only property instance that evaluates to an untyped value, converts to a typed
 * view, and exposes the stored evaluable value.
 */
namespace Galmeria.ModelsRepository.ObjectsProperties
{
    using DataProvider;
    using DataProvider.EvaluableFields;
    using System.Diagnostics.CodeAnalysis;

    public interface IReadOnlyPropertyInstance : IPropertyInstanceBase
    {
        IReadOnlyPropertyInstance<TValue> AsProperty<TValue>();

        bool TryCast<TValue>([MaybeNullWhen(false)] out IReadOnlyPropertyInstance<TValue> property);

        IPropertyInstanceValue Evaluate();

        bool TryGetInstanceValue([MaybeNullWhen(false)] out IEvaluableValue value);

        /// <summary>
        /// Narrows to a TValue implementing IEvaluableValue; as with the other try methods, the out
        /// value may be null when false is returned.
        /// </summary>
        bool TryGetCurrentContextInstanceValue<TValue>([MaybeNullWhen(false)] out TValue value)
            where TValue : IEvaluableValue;
    }
}
