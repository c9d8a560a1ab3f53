namespace Galmeria.RepositoryCommands.Base;

/// <summary>
/// The result of a command that has nothing to hand back but its success.
/// </summary>
public sealed class EmptyOutput
{
    private EmptyOutput()
    {
    }

    public static EmptyOutput Instance { get; } = new();
}
