/*
 * Writable, untyped property instance with several ways to give a value: direct, by formula over
 * instance or indirect field ids, or dependent on another field. Some of these have transient
 * variants. It also clears values, manages unlock state, and converts to typed or read-only views.
 */
namespace Galmeria.ModelsRepository.ObjectsProperties
{
    using DataProvider;
    using DataProvider.EvaluableFields;
    using System.Diagnostics.CodeAnalysis;
    using Galmeria.Collections.WriteProtected.Constant.List;

    public interface IPropertyInstance : IPropertyInstanceBase
    {
        void SetUntypedValue(object value);

        /// <summary>
        /// Formula setters pair an expression string with a constant list of variable ids; the
        /// indirect form takes IndirectInstanceFieldId instead.
        /// </summary>
        void SetValueFormula(ConstantList<InstanceFieldId> variables, string expression);

        void SetValueIndirectFormula(ConstantList<IndirectInstanceFieldId> variables, string expression);

        void SetTransientValueFormula(ConstantList<InstanceFieldId> variables, string expression);

        void SetValueDependent(InstanceFieldId valueSource);

        void SetTransientValueDependent(InstanceFieldId valueSource);

        /// <summary>
        /// Clearing comes in three variants: regular, ignoring the lock, and transient.
        /// </summary>
        void ClearInstanceValue();

        void ClearInstanceValueIgnoringLock();

        void ClearTransientValue();

        void SetUnlock(bool isOpened);

        void MakeAutoUnlockable();

        void UnlockAcrossAllPreviousContexts();

        IPropertyInstance<TValue> AsProperty<TValue>();

        IReadOnlyPropertyInstance ToReadOnly();

        /// <summary>
        /// TryCast returns false, with a possibly null out property, when the cast fails;
        /// AsProperty returns the typed view directly.
        /// </summary>
        bool TryCast<TValue>([MaybeNullWhen(false)] out IPropertyInstance<TValue> property);

        bool TryGetInstanceValue([MaybeNullWhen(false)] out IEvaluableValue value);
    }
}
