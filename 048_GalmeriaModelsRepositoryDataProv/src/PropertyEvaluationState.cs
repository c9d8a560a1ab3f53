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
        IndirectDependenciesMissing,

        // The names 039's property value provider reports its evaluation with: a value of the field's
        // own context (Ok) or of an enclosing one (Temporary), each possibly with warnings of the
        // formula's dependencies; the failures are the ones above.
        Ok,
        Temporary,
        Warnings,
        TemporaryWithWarnings,
        Transient = TransientlyCalculated,
        UnresolvedReferences = IndirectDependenciesMissing,
        MissingDependencies = DependenciesMissing,
        CyclicDependencies = CyclicDependency,
        Error = CalculationError
    }
}
