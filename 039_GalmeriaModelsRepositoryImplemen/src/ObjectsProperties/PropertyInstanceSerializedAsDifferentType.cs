/*
 * Presents a property instance stored as TSerializedValue as one of type TProperty. Typed writes
 * pass through the converter's ToSerializedValue before reaching the wrapped instance. Evaluate
 * runs the wrapped instance's evaluation and maps its value back with FromSerializedValue, keeping
 * that evaluation's state and dependencies. Identity, flags, formulas, dependencies, clearing and
 * unlocking are forwarded unchanged, so the wrapped instance holds all property state and this
 * class keeps only the two references.
 */
using Galmeria.Functional;
using Galmeria.ModelsRepository.DataProvider;
using Galmeria.ModelsRepository.DataProvider.EvaluableFields;
using Galmeria.ModelsRepository.ObjectsProperties;
using Galmeria.ModelsRepository.PredefinedFamilies;
using Galmeria.Collections.WriteProtected.Constant.List;
using System;
using System.Diagnostics.CodeAnalysis;

namespace Galmeria.ModelsRepository.Implementation.ObjectsProperties {
    internal sealed class PropertyInstanceSerializedAsDifferentType<TSerializedValue, TProperty> : IPropertyInstance<TProperty>, IReadOnlyPropertyInstance<TProperty> {
        private readonly IPropertyInstance<TSerializedValue> _serializedValueInstance;
        /// <summary>
        /// The converter is the only place where the two types meet: ToSerializedValue runs on
        /// every typed write and FromSerializedValue on every evaluation.
        /// </summary>
        private readonly ISerializedAsDifferentTypeFamilyFacadePropertyConverter<TSerializedValue, TProperty> _converter;

        public PropertyInstanceSerializedAsDifferentType(
            IPropertyInstance<TSerializedValue> serializedValueInstance,
            ISerializedAsDifferentTypeFamilyFacadePropertyConverter<TSerializedValue, TProperty> converter) {
            Guard.ThrowIf.Argument.IsNull(serializedValueInstance, nameof(serializedValueInstance));
            Guard.ThrowIf.Argument.IsNull(converter, nameof(converter));

            _serializedValueInstance = serializedValueInstance;
            _converter = converter;
        }

        /// <summary>
        /// FieldId, the description and the flags below come straight from the wrapped instance, so
        /// this view and the wrapped one report the same field and the same state.
        /// </summary>
        public InstanceFieldId FieldId => _serializedValueInstance.FieldId;

        /// <summary>
        /// This is the presented type, TProperty, not the wrapped instance's serialized type.
        /// </summary>
        public Type ValueType => typeof(TProperty);

        public IPropertyDescription PropertyDescription => _serializedValueInstance.PropertyDescription;

        public bool IsEditable => _serializedValueInstance.IsEditable;

        public bool IsDefined => _serializedValueInstance.IsDefined;

        public bool IsDefault => _serializedValueInstance.IsDefault;

        public void SetUntypedValue(object value) {
            Guard.ThrowIf.Argument.IsNull(value, nameof(value));

            // The cast throws InvalidCastException when value is not a TProperty. For a value type
            // the boxed object must be exactly TProperty, so a boxed int passed where TProperty is
            // long fails. Null is rejected first, so the cast never sees it.
            SetValue((TProperty)value);
        }

        /// <summary>
        /// The formula and its variables go to the wrapped instance as they are. The converter is
        /// not called, so nothing translates the expression between TProperty and TSerializedValue.
        /// </summary>
        public void SetValueFormula(ConstantList<InstanceFieldId> variables, string expression) {
            Guard.ThrowIf.Argument.IsNull(expression, nameof(expression));
            // variables is a struct and cannot be null, so its IsValid flag is checked in place of
            // the null check made on expression.
            Guard.ThrowIf.Argument.IsStructNotInitialized(variables.IsValid, nameof(variables));

            _serializedValueInstance.SetValueFormula(variables, expression);
        }
        public void SetValueIndirectFormula(ConstantList<IndirectInstanceFieldId> variables, string expression) {
            Guard.ThrowIf.Argument.IsNull(expression, nameof(expression));
            Guard.ThrowIf.Argument.IsStructNotInitialized(variables.IsValid, nameof(variables));

            _serializedValueInstance.SetValueIndirectFormula(variables, expression);
        }

        public void SetTransientValueFormula(
            ConstantList<InstanceFieldId> variables,
            string expression) {

            Guard.ThrowIf.Argument.IsNull(expression, nameof(expression));
            Guard.ThrowIf.Argument.IsStructNotInitialized(variables.IsValid, nameof(variables));

            _serializedValueInstance.SetTransientValueFormula(variables, expression);
        }

        /// <summary>
        /// Dependencies, clearing and unlocking carry no value, so they need no conversion and are
        /// passed straight through.
        /// </summary>
        public void SetValueDependent(InstanceFieldId valueSource) {
            _serializedValueInstance.SetValueDependent(valueSource);
        }

        public void SetTransientValueDependent(InstanceFieldId valueSource) {
            _serializedValueInstance.SetTransientValueDependent(valueSource);
        }

        public void ClearInstanceValue() {
            _serializedValueInstance.ClearInstanceValue();
        }

        public void ClearInstanceValueIgnoringLock() {
            _serializedValueInstance.ClearInstanceValueIgnoringLock();
        }

        public void ClearTransientValue() {
            _serializedValueInstance.ClearTransientValue();
        }

        public bool IsUnlocked => _serializedValueInstance.IsUnlocked;
        public bool IsUnlockEditable => _serializedValueInstance.IsUnlockEditable;
        public bool IsConstantAllowed => _serializedValueInstance.IsConstantAllowed;

        public void SetUnlock(bool isOpened) {
            _serializedValueInstance.SetUnlock(isOpened);
        }

        public void MakeAutoUnlockable() {
            _serializedValueInstance.MakeAutoUnlockable();
        }

        public void UnlockAcrossAllPreviousContexts() {
            _serializedValueInstance.UnlockAcrossAllPreviousContexts();
        }

        IReadOnlyPropertyInstance<TValue> IReadOnlyPropertyInstance.AsProperty<TValue>() =>
            AsPropertyInternal<TValue, IReadOnlyPropertyInstance<TValue>>();

        IPropertyInstance<TValue> IPropertyInstance.AsProperty<TValue>() =>
            AsPropertyInternal<TValue, IPropertyInstance<TValue>>();

        public bool TryCast<TValue>(
            [MaybeNullWhen(false)] out IReadOnlyPropertyInstance<TValue> property) =>
            TryCastInternal<TValue, IReadOnlyPropertyInstance<TValue>>(out property);

        public bool TryCast<TValue>([MaybeNullWhen(false)] out IPropertyInstance<TValue> property) =>
            TryCastInternal<TValue, IPropertyInstance<TValue>>(out property);

        /// <summary>
        /// Both TryGetInstanceValue implementations return whatever IEvaluableValue the wrapped
        /// instance stores. The converter is not called, unlike in Evaluate.
        /// </summary>
        bool IPropertyInstance.TryGetInstanceValue([MaybeNullWhen(false)] out IEvaluableValue value) =>
            _serializedValueInstance.TryGetInstanceValue(out value);

        bool IReadOnlyPropertyInstance.TryGetInstanceValue([MaybeNullWhen(false)] out IEvaluableValue value) =>
            _serializedValueInstance.TryGetInstanceValue(out value);

        /// <summary>
        /// Returns this same object, so the read-only view shares all state and can still be cast
        /// back to IPropertyInstance&lt;TProperty&gt;.
        /// </summary>
        public IReadOnlyPropertyInstance<TProperty> ToReadOnly() => this;
        IReadOnlyPropertyInstance IPropertyInstance.ToReadOnly() => ToReadOnly();

        public void SetValue(TProperty newValue) {
            Guard.ThrowIf.Argument.IsNull(newValue, nameof(newValue));

            // The converter turns newValue into the stored form before the wrapped instance sees
            // it. For example, with TProperty string, TSerializedValue int and a converter that
            // maps "3" to 3, SetValue("3") stores 3.
            var serializedValue = _converter.ToSerializedValue(newValue);
            _serializedValueInstance.SetValue(serializedValue);
        }

        /// <summary>
        /// Uses the same conversion as SetValue; only the target differs, here the wrapped
        /// instance's lock-ignoring setter.
        /// </summary>
        public void SetValueIgnoringLock(TProperty newValue) {
            Guard.ThrowIf.Argument.IsNull(newValue, nameof(newValue));

            var serializedValue = _converter.ToSerializedValue(newValue);
            _serializedValueInstance.SetValueIgnoringLock(serializedValue);
        }

        /// <summary>
        /// Uses the same conversion, but the result goes to the wrapped instance's transient
        /// setter.
        /// </summary>
        public void SetTransientValue(TProperty newValue) {
            Guard.ThrowIf.Argument.IsNull(newValue, nameof(newValue));

            var serializedValue = _converter.ToSerializedValue(newValue);
            _serializedValueInstance.SetTransientValue(serializedValue);
        }

        IPropertyInstanceValue IReadOnlyPropertyInstance.Evaluate() => Evaluate();

        public bool TryGetCurrentContextInstanceValue<TValue>([MaybeNullWhen(false)] out TValue value)
            where TValue : IEvaluableValue {

            // Goes through the wrapped instance's read-only view, so TValue is matched against
            // what the wrapped instance stores, with no conversion.
            return _serializedValueInstance.ToReadOnly().TryGetCurrentContextInstanceValue(out value);
        }

        /// <summary>
        /// Evaluation happens on the wrapped instance, and only Value is converted; EvaluationState
        /// and EvaluationDependencies are carried over as they come. PropertyInstanceValue rejects
        /// a null value, so a converter that returns null makes this method throw.
        /// </summary>
        public IPropertyInstanceValue<TProperty> Evaluate() {
            var serializedValueInstance = _serializedValueInstance.Evaluate();
            var evaluationState = serializedValueInstance.EvaluationState;
            var evaluationDependencies = serializedValueInstance.EvaluationDependencies;

            var serializedValue = serializedValueInstance.Value;
            var property = _converter.FromSerializedValue(serializedValue);

            return new PropertyInstanceValue<TProperty>(evaluationState, evaluationDependencies, property);
        }

        private bool TryCastInternal<TValue, TPropertyInstance>(
            [MaybeNullWhen(false)] out TPropertyInstance property)
            where TPropertyInstance : class, IPropertyInstanceBase {

            // A cast succeeds only to the presented type; asking for TSerializedValue fails even
            // though that is what is stored. With TProperty string and TSerializedValue int,
            // TryCast<string> returns this and TryCast<int> returns false.
            if (typeof(TValue) == typeof(TProperty)) {
                // When TValue equals TProperty, TPropertyInstance is IPropertyInstance<TProperty>
                // or IReadOnlyPropertyInstance<TProperty>. This class implements both, so the
                // as-cast yields this and the guard only confirms it.
                property = this as TPropertyInstance;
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
            // Thrown when TryCastInternal fails; the message names this class and the requested
            // interface type.
            throw new InvalidCastException($"Try cast {GetType().FullName} to {typeof(TPropertyInstance).FullName}");
        }
    }
}
