/*
 * Declares the evaluation operations for property values on a connection: evaluating a field,
 * checking a candidate evaluable value, reading the raw instance value with its depth, testing
 * whether a value is opened, and compiling formulas. Each member receives the connection data
 * access as an argument.
 */
using System.Diagnostics.CodeAnalysis;
using Galmeria.ModelsRepository.Connection;
using Galmeria.ModelsRepository.DataProvider.EvaluableFields;
using Galmeria.ModelsRepository.ObjectsProperties;

namespace Galmeria.ModelsRepository.Implementation.ObjectsProperties;

/// <summary>
/// Reads and evaluates the values of property instances, formulas included.
/// </summary>
public interface IConcurrentPropertyInstanceValueProvider
{
    /// <summary>
    /// Returns a PropertyEvaluationState rather than a success flag. The value is assigned whatever
    /// the state, and the dependencies may be null.
    /// </summary>
    PropertyEvaluationState TryEvaluate<T>(IRepositoryConnectionDataAccess connectionDataAccess, InstanceFieldId fieldId, IPropertyDescription description,
        out T value, out EvaluationDependencies? evaluationDependencies);

    /// <summary>
    /// Works from a value not yet stored, taking the field and description for context.
    /// </summary>
    PropertyEvaluationState CalculateEvaluationStateForCandidateValue<T>(IRepositoryConnectionDataAccess connectionDataAccess, InstanceFieldId fieldId,
        IPropertyDescription description, IEvaluableValue evaluableValue);

    /// <summary>
    /// When false, the value may be default. T is limited to evaluable values.
    /// </summary>
    bool TryGetInstanceValue<T>(IRepositoryConnectionDataAccess connectionDataAccess, InstanceFieldId fieldId, IPropertyDescription description,
        [MaybeNullWhen(false)] out T value, out int depth)
        where T : IEvaluableValue;

    bool IsInstanceValueOpened(IRepositoryConnectionDataAccess dataAccess, IPropertyDescription propertyDescription, InstanceFieldId fieldId, out int openedDepth);

    bool TryCompileFormula(IFormulaValue formulaValue, IRepositoryConnectionDataAccess connectionDataAccess);

    bool TryGetCurrentContextInstanceValue<T>(IRepositoryConnectionDataAccess connectionDataAccess, InstanceFieldId instanceFieldId, [MaybeNullWhen(false)] out T value)
        where T : IEvaluableValue;
}
