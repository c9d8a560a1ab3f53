/*
 * Manages a collaboration server's projects, each stored as a subfolder of the folder manager's
 * data folder. Listing reads the subfolders from disk. Creating or looking up a project opens it
 * as a ProjectVCSProvider, built from the shared stream factory and serializers, and caches it by
 * name. All public work and disposal run under one lock.
 */
using System.Diagnostics.CodeAnalysis;
using Galmeria.Collaboration.Serialization;
using Galmeria.Core.Container.Attributes;
using Galmeria.Core.Container.LifetimeScopes;
using Galmeria.DataStream;
using Galmeria.Scaffolding;

namespace Galmeria.Collaboration.ServerDataProvider;

/// <summary>
/// Keeps each project in a subfolder of the data folder named as the project; a project's files are opened on first use
/// and stay open until the server stops.
/// </summary>
[InstancePerMatchingLifetimeScope(typeof(IApplicationLifetimeTag))]
internal sealed class ConcurrentProjectsProvider : BaseDisposable, IConcurrentProjectsProvider
{
    private readonly IDataFolderManager _dataFolderManager;
    private readonly IConcurrentSeekableBinaryDataStreamFactory _dataStreamFactory;
    private readonly IBranchesSerializer _branchesSerializer;
    private readonly ICommitsSerializer _commitsSerializer;
    private readonly ITransactionsSerializer _transactionsSerializer;
    /// <summary>
    /// The cache is keyed by name with the default ordinal comparer. Entries are added but removed
    /// only on disposal, so each provider lives as long as this object.
    /// </summary>
    private readonly Dictionary<string, ProjectVCSProvider> _openedProjects = new();
    /// <summary>
    /// One lock serialises listing, creating, opening and disposal. Two threads asking for the same
    /// unopened project therefore cannot both open it, and the second Add cannot fail on a
    /// duplicate key.
    /// </summary>
    private readonly object _sync = new();

    public ConcurrentProjectsProvider(IDataFolderManager dataFolderManager, IConcurrentSeekableBinaryDataStreamFactory dataStreamFactory,
        IBranchesSerializer branchesSerializer, ICommitsSerializer commitsSerializer, ITransactionsSerializer transactionsSerializer)
    {
        Guard.ThrowIf.Argument.IsNull(dataFolderManager);
        Guard.ThrowIf.Argument.IsNull(dataStreamFactory);
        Guard.ThrowIf.Argument.IsNull(branchesSerializer);
        Guard.ThrowIf.Argument.IsNull(commitsSerializer);
        Guard.ThrowIf.Argument.IsNull(transactionsSerializer);

        _dataFolderManager = dataFolderManager;
        _dataStreamFactory = dataStreamFactory;
        _branchesSerializer = branchesSerializer;
        _commitsSerializer = commitsSerializer;
        _transactionsSerializer = transactionsSerializer;
    }

    public IReadOnlyList<string> GetProjectsList()
    {
        lock (_sync)
        {
            ThrowIfDisposed();

            // Reads folder names from disk, not from the cache, so the list includes projects not
            // opened in this run. OfType drops any null name, and ordinal order puts "B" before
            // "a".
            return Directory.GetDirectories(_dataFolderManager.DataFolder)
                .Select(Path.GetFileName)
                .OfType<string>()
                .Order(StringComparer.Ordinal)
                .ToList();
        }
    }

    public bool CreateProject(string name, [NotNullWhen(false)] out string? error)
    {
        Guard.ThrowIf.Argument.IsNull(name);

        lock (_sync)
        {
            ThrowIfDisposed();

            // Validation runs before any path is built, so the combined path is always a direct
            // child of the data folder.
            if (!IsValidName(name))
            {
                error = $"\"{name}\" cannot be a project name: it is empty or holds characters a folder name cannot have.";
                return false;
            }

            var folder = GetProjectFolder(name);
            // A folder already on disk counts as an existing project even if it is not in the
            // cache.
            if (Directory.Exists(folder))
            {
                error = $"The project {name} already exists.";
                return false;
            }

            Directory.CreateDirectory(folder);
            _openedProjects.Add(name, Open(folder));

            error = null;
            return true;
        }
    }

    public bool TryGetProjectVCSProvider(string name, [NotNullWhen(true)] out IProjectVCSProvider? provider)
    {
        Guard.ThrowIf.Argument.IsNull(name);

        lock (_sync)
        {
            ThrowIfDisposed();

            provider = null;
            if (!IsValidName(name))
                return false;

            // The first lookup opens the project's files and caches the provider, and later
            // lookups return that same instance.
            if (!_openedProjects.TryGetValue(name, out var opened))
            {
                var folder = GetProjectFolder(name);
                if (!Directory.Exists(folder))
                    return false;

                opened = Open(folder);
                _openedProjects.Add(name, opened);
            }

            provider = opened;
            return true;
        }
    }

    /// <summary>
    /// Disposes the cached providers under the same lock the public methods use, so none is
    /// disposed while another thread is opening it or handing it out.
    /// </summary>
    protected override void FreeManagedResources()
    {
        lock (_sync)
        {
            foreach (var project in _openedProjects.Values)
                project.Dispose();

            _openedProjects.Clear();
        }
    }

    /// <summary>
    /// For example, "" and "." are rejected, "a/b" is rejected because '/' is an invalid file-name
    /// character, and "Plant 1" is accepted.
    /// </summary>
    private static bool IsValidName(string name) =>
        !string.IsNullOrWhiteSpace(name) && name is not ("." or "..") && name.IndexOfAny(Path.GetInvalidFileNameChars()) < 0;

    private string GetProjectFolder(string name) => Path.Combine(_dataFolderManager.DataFolder, name);

    private ProjectVCSProvider Open(string folder) =>
        new(folder, _dataStreamFactory, _branchesSerializer, _commitsSerializer, _transactionsSerializer);
}
