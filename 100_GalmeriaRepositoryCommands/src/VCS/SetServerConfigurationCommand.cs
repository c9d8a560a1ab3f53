using Galmeria.Core.Container.ProjectScope;

namespace Galmeria.RepositoryCommands.VCS;

/// <summary>
/// Attaches the repository to a server project (its address and name).
/// </summary>
public sealed class SetServerConfigurationCommand
{
    public SetServerConfigurationCommand(ICollaborationProjectConfiguration configuration)
    {
        Guard.ThrowIf.Argument.IsNull(configuration, nameof(configuration));

        Configuration = configuration;
    }

    public ICollaborationProjectConfiguration Configuration { get; }
}
