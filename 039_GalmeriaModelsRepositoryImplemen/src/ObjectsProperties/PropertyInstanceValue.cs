/*
 * Holds one evaluation's result without change: the evaluation state, its dependencies and the
 * typed value, all set once in the constructor. The non-generic Value returns the same value as
 * object.
 */
using Galmeria.ModelsRepository.DataProvider;
using Galmeria.ModelsRepository.ObjectsProperties;

namespace Galmeria.ModelsRepository.Implementation.ObjectsProperties {
    internal sealed class PropertyInstanceValue<T> : IPropertyInstanceValue<T> {
        public PropertyInstanceValue(
            PropertyEvaluationState evaluationState,
            EvaluationDependencies evaluationDependencies,
            T value) {

            // A null value is rejected, so any code that converts a result before building this
            // object must not produce null.
            Guard.ThrowIf.Argument.IsNull(value, nameof(value));

            EvaluationState = evaluationState;
            Value = value;
            EvaluationDependencies = evaluationDependencies;
        }

        public PropertyEvaluationState EvaluationState { get; }
        public EvaluationDependencies EvaluationDependencies { get; }

        object IPropertyInstanceValue.Value => Value;
        public T Value { get; }
    }
}
