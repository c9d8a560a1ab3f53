namespace Galmeria.ModelsRepository.DataProvider
{
    /// <summary>
    /// The first five values describe how a value was obtained; the last four describe why it could
    /// not be evaluated.
    /// </summary>
    public enum PropertyEvaluationState
    {
        Constant,
        Function,
        ConstantInherit,
        FunctionInherit,
        TransientlyCalculated,
        CyclicDependency,
        CalculationError,
        DependenciesMissing,
        IndirectDependenciesMissing
    }
}
