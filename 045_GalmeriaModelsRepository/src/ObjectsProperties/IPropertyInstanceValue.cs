/*
 * Result of evaluating a property: its state, its dependencies, and the value as object.
 */
namespace Galmeria.ModelsRepository.ObjectsProperties
{
    using DataProvider;

    public interface IPropertyInstanceValue
    {
        PropertyEvaluationState EvaluationState { get; }

        EvaluationDependencies EvaluationDependencies { get; }

        object Value { get; }
    }
}
