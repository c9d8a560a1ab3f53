/*
 * Wraps a property instance so it can be read but not changed through this object. Every read,
 * Evaluate call and instance-value lookup is forwarded to the original. Every setter, formula,
 * dependency, clear and unlock method has an empty body and returns without acting or checking its
 * arguments. Casts keep this behaviour by wrapping the original's cast result in a new instance of
 * this class.
 */
using Galmeria.ModelsRepository.DataProvider;
using Galmeria.ModelsRepository.DataProvider.EvaluableFields;
using Galmeria.ModelsRepository.ObjectsProperties;
using Galmeria.Collections.WriteProtected.Constant.List;
using System;
using System.Diagnostics.CodeAnalysis;

namespace Galmeria.ModelsRepository.Implementation.ObjectsProperties {
    internal sealed class PropertyInstanceWithEmptySetters<T> : IPropertyInstance<T>, IReadOnlyPropertyInstance<T> {
        private readonly IPropertyInstance<T> _originalInstance;


        public PropertyInstanceWithEmptySetters(IPropertyInstance<T> originalInstance) {
            Guard.ThrowIf.Argument.IsNull(originalInstance, nameof(originalInstance));

            _originalInstance = originalInstance;
        }

        public InstanceFieldId FieldId => _originalInstance.FieldId;
        public Type ValueType => _originalInstance.ValueType;
        public IPropertyDescription PropertyDescription => _originalInstance.PropertyDescription;
        public bool IsDefined => _originalInstance.IsDefined;
        public bool IsDefault => _originalInstance.IsDefault;
        /// <summary>
        /// These flags are forwarded exactly as the original reports them, so IsEditable or
        /// IsUnlocked can be true here even though the calls below change nothing.
        /// </summary>
        public bool IsEditable => _originalInstance.IsEditable;

        public bool IsUnlocked => _originalInstance.IsUnlocked;
        public bool IsUnlockEditable => _originalInstance.IsUnlockEditable;
        public bool IsConstantAllowed => _originalInstance.IsConstantAllowed;

        /// <summary>
        /// No null or type check happens here; any value, including null or one of the wrong type,
        /// is accepted and ignored.
        /// </summary>
        public void SetUntypedValue(object value) {
        }

        public void SetValueFormula(
            ConstantList<InstanceFieldId> variables,
            string expression) {
        }

        public void SetValueIndirectFormula(
            ConstantList<IndirectInstanceFieldId> variables,
            string expression) {
        }

        public void SetTransientValueFormula(
            ConstantList<InstanceFieldId> variables,
            string expression) {
        }

        public void SetValueDependent(InstanceFieldId valueSource) {
        }

        public void SetTransientValueDependent(InstanceFieldId valueSource) {
        }

        public void ClearInstanceValue() {
        }

        public void ClearInstanceValueIgnoringLock() {
        }

        public void ClearTransientValue() {
        }

        /// <summary>
        /// Unlocking is dropped as well, so the original's lock state stays as it was.
        /// </summary>
        public void SetUnlock(bool isOpened) {
        }

        public void UnlockAcrossAllPreviousContexts() {
        }

        IPropertyInstance<TValue> IPropertyInstance.AsProperty<TValue>() =>
            AsPropertyInternal<TValue, IPropertyInstance<TValue>>();

        IReadOnlyPropertyInstance<TValue> IReadOnlyPropertyInstance.AsProperty<TValue>() =>
            AsPropertyInternal<TValue, IReadOnlyPropertyInstance<TValue>>();

        public void MakeAutoUnlockable() {
        }

        public bool TryCast<TValue>([MaybeNullWhen(false)] out IPropertyInstance<TValue> property) =>
            TryCastInternal<TValue, IPropertyInstance<TValue>>(out property);

        public bool TryCast<TValue>([MaybeNullWhen(false)] out IReadOnlyPropertyInstance<TValue> property) =>
            TryCastInternal<TValue, IReadOnlyPropertyInstance<TValue>>(out property);

        /// <summary>
        /// Returns the original's evaluation result unchanged; no new PropertyInstanceValue is
        /// built.
        /// </summary>
        public IPropertyInstanceValue<T> Evaluate() => _originalInstance.Evaluate();

        public bool TryGetInstanceValue([MaybeNullWhen(false)] out IEvaluableValue value) =>
            _originalInstance.TryGetInstanceValue(out value);

        public bool TryGetCurrentContextInstanceValue<TValue>([MaybeNullWhen(false)] out TValue value)
            where TValue : IEvaluableValue {

            return _originalInstance.ToReadOnly().TryGetCurrentContextInstanceValue(out value);
        }

        IPropertyInstanceValue IReadOnlyPropertyInstance.Evaluate() => Evaluate();

        /// <summary>
        /// Returns this wrapper, not the original's read-only view, so a cast back to
        /// IPropertyInstance&lt;T&gt; still ignores writes.
        /// </summary>
        public IReadOnlyPropertyInstance<T> ToReadOnly() => this;

        /// <summary>
        /// Typed writes are dropped the same way, whether plain, lock-ignoring or transient.
        /// </summary>
        public void SetValue(T newValue) {
        }

        public void SetValueIgnoringLock(T newValue) {
        }

        public void SetTransientValue(T newValue) {
        }

        IReadOnlyPropertyInstance IPropertyInstance.ToReadOnly() => ToReadOnly();

        private bool TryCastInternal<TValue, TPropertyInstance>(
            [MaybeNullWhen(false)] out TPropertyInstance property)
            where TPropertyInstance : class, IPropertyInstanceBase {

            // The original instance decides the cast, so this wrapper accepts exactly the TValue
            // types the original accepts.
            if (_originalInstance.TryCast<TValue>(out IPropertyInstance<TValue> originalProperty)) {
                // Each successful cast allocates a new wrapper around the original's cast result,
                // so its setters are empty too. The new wrapper implements both requested
                // interfaces, and the guard only confirms the as-cast.
                property = new PropertyInstanceWithEmptySetters<TValue>(originalProperty) as TPropertyInstance;
                Guard.ThrowIf.Variable.IsNull(property, nameof(property));
                return true;
            }
            property = null;
            return false;
        }

        private TPropertyInstance AsPropertyInternal<TValue, TPropertyInstance>()
            where TPropertyInstance : class, IPropertyInstanceBase {

            if (TryCastInternal<TValue, TPropertyInstance>(out TPropertyInstance instance)) {
                return instance;
            }
            // Thrown when the original refuses the cast; the message names this wrapper class and
            // the requested interface.
            throw new InvalidCastException($"Try cast {GetType().FullName} to {typeof(TPropertyInstance).FullName}");
        }
    }
}
