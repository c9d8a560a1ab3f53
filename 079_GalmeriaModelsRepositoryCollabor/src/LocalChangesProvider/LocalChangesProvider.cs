/*
 * Keeps the list of local transaction IDs in a project data provider and guards every access with
 * a version check. The constructor records the provider's version, each member first throws if
 * that version has since changed, and each write records the new version afterwards so this
 * instance's own changes do not count as outdated.
 */
using System;
using System.Collections.Generic;
using Galmeria.Collaboration.VCS;
using Galmeria.Core.Container.Attributes;
using Galmeria.Core.Container.ProjectScope;
using JetBrains.Annotations;
using Galmeria.Collections.WriteProtected.ReadOnly.List;

namespace Galmeria.ModelsRepository.CollaborationDataProvider.LocalChangesProvider;

[InstancePerMatchingLifetimeScope(typeof(IDataProviderLifetimeTag))]
internal sealed class LocalChangesProvider : IEditableLocalChangesProvider
{
    [NotNull] private readonly ILocalChangesProjectDataProvider _localChangesProjectDataProvider;
    private int _actualDataProviderVersion;

    public LocalChangesProvider([NotNull] ILocalChangesProjectDataProvider localChangesProjectDataProvider)
    {
        Guard.ThrowIf.Argument.IsNull(localChangesProjectDataProvider, nameof(localChangesProjectDataProvider));

        _localChangesProjectDataProvider = localChangesProjectDataProvider;
        _actualDataProviderVersion = _localChangesProjectDataProvider.Version;
    }

    #region Implementation of ILocalChangesProvider

    public ReadOnlyList<TransactionId> LocalChanges
    {
        get
        {
            ThrowIfOutdated();
            return _localChangesProjectDataProvider.LocalChanges;
        }
    }

    #endregion
    #region Implementation of IEditableLocalChangesProvider

    public bool TryUpdateChanges(int lowestBound, [NotNull] IReadOnlyCollection<TransactionId> transactionIds)
    {
        ThrowIfOutdated();

        Guard.ThrowIf.Argument.IsNull(transactionIds, nameof(transactionIds));

        // Everything above lowestBound is replaced: with 5 local changes and lowestBound 3, two
        // are rolled back and the new IDs appended after the remaining three; a lowestBound above
        // the count gives a negative count that is passed on as is.
        var rolledBackTransactionIdsCount = LocalChanges.Count - lowestBound;
        _localChangesProjectDataProvider.Rollback(rolledBackTransactionIdsCount);
        _localChangesProjectDataProvider.AddChanges(transactionIds);
        _actualDataProviderVersion = _localChangesProjectDataProvider.Version;

        // True when anything was removed or added; rolling back 0 and adding none returns false.
        return rolledBackTransactionIdsCount > 0 || transactionIds.Count > 0;
    }

    #endregion

    public bool TryClearChanges()
    {
        ThrowIfOutdated();

        var localChangesCount = LocalChanges.Count;
        _localChangesProjectDataProvider.Rollback(localChangesCount);
        _actualDataProviderVersion = _localChangesProjectDataProvider.Version;

        // An empty list still calls Rollback(0) and refreshes the version, then returns false.
        return localChangesCount != 0;
    }

    private void ThrowIfOutdated()
    {
        if (_actualDataProviderVersion != _localChangesProjectDataProvider.Version)
            throw new InvalidOperationException($"{nameof(ILocalChangesProjectDataProvider)} version {_localChangesProjectDataProvider.Version} " +
                                                $"differs from current {_actualDataProviderVersion}");
    }
}
