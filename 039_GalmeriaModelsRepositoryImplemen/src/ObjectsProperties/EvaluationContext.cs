/*
 * Holds the working state of one evaluation run, keyed by field id: visited fields, a stack of
 * field and description pairs, evaluated values and converted indirect formula values.
 */
using System.Collections.Generic;
using Galmeria.ModelsRepository.DataProvider;
using Galmeria.ModelsRepository.DataProvider.EvaluableFields;
using Galmeria.ModelsRepository.ObjectsProperties;

namespace Galmeria.ModelsRepository.Implementation.ObjectsProperties;

internal sealed class EvaluationContext
{
    public InstanceFieldId FieldId { get; set; }

    /// <summary>
    /// Resets every collection and sets FieldId to Empty, so a reused instance carries no earlier
    /// results.
    /// </summary>
    internal void Clear()
    {
        FieldId = InstanceFieldId.Empty;
        Visited.Clear();
        Stack.Clear();
        EvaluatedValues.Clear();
        ConvertedIndirectFormulaValues.Clear();
    }

    public HashSet<InstanceFieldId> Visited { get; } = new();

    public Stack<(InstanceFieldId, IPropertyDescription)> Stack { get; } = new();

    public Dictionary<InstanceFieldId, EvaluatedValue> EvaluatedValues { get; } = new();

    public Dictionary<InstanceFieldId, IFormulaValue> ConvertedIndirectFormulaValues { get; } = new();
}
