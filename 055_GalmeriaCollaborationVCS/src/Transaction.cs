/*
 * Holds a fixed list of operations and tracks whether they are currently applied to a models
 * repository. Apply runs each operation against the repository and keeps revert info only for
 * results that have an effect. Unapply walks that revert info backwards to undo them. Calls must
 * alternate: Apply on an applied transaction, or Unapply on an unapplied one, throws
 * InvalidOperationException.
 */
using System.Collections.Generic;
using System.Linq;
using Galmeria.Collaboration.Core.Operations;
using Galmeria.Collaboration.Core.Result;
using Galmeria.Collaboration.Core.State;
using Galmeria.ModelsRepository.DataProvider;
using Galmeria.ModelsRepository.DataProvider.TransactionDescriptions;

namespace Galmeria.Collaboration.VCS;

/// <summary>
/// Is an immutable object that represents some change of the project <see cref="Operation" /> associated with the commit.
/// </summary>
public sealed class Transaction
{
    /// <summary>
    /// Revert records from the last Apply, in operation order; each Apply replaces the list.
    /// </summary>
    private IReadOnlyList<OperationRevertInfo> _operationReverts;
    private bool _applied; 

    public Transaction(IEnumerable<Operation> operations, IEnumerable<OperationRevertInfo> reverts, TransactionDescription description)
    {
        Guard.ThrowIf.Argument.IsNull(reverts, nameof(reverts));
        Guard.ThrowIf.Argument.IsNull(operations, nameof(operations));

        Operations = operations.ToList();
        Id = new TransactionId();
        Description = description;
        _operationReverts = reverts.ToList();
        // A transaction built with reverts counts as already applied, so the next valid call is
        // Unapply.
        _applied = true;
    }

    public Transaction(IEnumerable<Operation> operations, TransactionId id, TransactionDescription description)
    {
        Guard.ThrowIf.Argument.IsNull(id, nameof(id));
        Guard.ThrowIf.Argument.IsNull(operations, nameof(operations));
        
        Id = id;
        Description = description;
        Operations = operations.ToList();
        _operationReverts = Array.Empty<OperationRevertInfo>();
        // Built from an id with no reverts, so it starts unapplied and Apply must run before
        // Unapply.
        _applied = false;
        
    }

    public TransactionId Id { get; }

    public TransactionDescription Description { get; }

    public IReadOnlyList<Operation> Operations { get; }

    public List<ChangeDescription> Apply(IModelsRepository modelsRepository)
    {
        Guard.ThrowIf.Argument.IsNull(modelsRepository, nameof(modelsRepository));

        if (_applied)
            throw new InvalidOperationException("Transaction is already applied");

        // The query is lazy, so the operations run only when the loop below enumerates it, once
        // each; results without effect are dropped.
        var operationResults = Operations.Select(modelsRepository.ApplyOperation).Where(result => result.HasEffect);
        var reverts = new List<OperationRevertInfo>(Operations.Count);
        var changeDescriptions = new List<ChangeDescription>(Operations.Count);

        foreach (var operationResult in operationResults)
        {
            reverts.Add(operationResult.GetRevertInfo());
            changeDescriptions.Add(operationResult.GetChangeDescription());
        }

        _applied = true;
        _operationReverts = reverts;

        return changeDescriptions;
    }

    public List<ChangeDescription> Unapply()
    {
        if (!_applied)
            throw new InvalidOperationException("Transaction was not applied");

        var changeDescriptions = new List<ChangeDescription>(_operationReverts.Count);

        // Reverts run last to first so that each undo sees the state its own operation left
        // behind. For effective operations A, B, C the order is C, B, A.
        for (int i = (_operationReverts.Count - 1); i >= 0; --i)
        {
            var operationRevertInfo = _operationReverts[i];
            operationRevertInfo.OperationRevert.Revert();
            changeDescriptions.Add(operationRevertInfo.ChangeDescription);
        }
        
        _applied = false;

        return changeDescriptions;
    }
}
