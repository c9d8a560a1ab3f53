/*
 * Pairs an expression string with the dependency ids it uses. The constructor rejects a null
 * expression and a default, invalid DependencyIdsList, so both properties hold checked values once
 * built.
 */
namespace Galmeria.ModelsRepository.DataProvider;

public sealed class EvaluationDependencies
{
    public EvaluationDependencies(string expression, DependencyIdsList actualDependencies)
    {
        Guard.ThrowIf.Argument.IsStructNotInitialized(actualDependencies.IsValid, nameof(actualDependencies));
        Guard.ThrowIf.Argument.IsNull(expression, nameof(expression));

        Expression         = expression;
        ActualDependencies = actualDependencies;
    }

    public string                Expression         { get; }
    public DependencyIdsList     ActualDependencies { get; }
}
