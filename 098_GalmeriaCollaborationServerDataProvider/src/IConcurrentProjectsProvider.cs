using System.Diagnostics.CodeAnalysis;

namespace Galmeria.Collaboration.ServerDataProvider;

/// <summary>
/// The projects kept by the server, each under its name.
/// </summary>
public interface IConcurrentProjectsProvider
{
    IReadOnlyList<string> GetProjectsList();

    /// <summary>Creates an empty project; an empty name or the name of an existing project is refused with the error.</summary>
    bool CreateProject(string name, [NotNullWhen(false)] out string? error);

    bool TryGetProjectVCSProvider(string name, [NotNullWhen(true)] out IProjectVCSProvider? provider);
}
