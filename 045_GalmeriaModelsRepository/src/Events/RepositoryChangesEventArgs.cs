/*
 * Event data carrying an ordered list of events, each paired with a Type. The list reference is
 * stored as passed.
 */
namespace Galmeria.ModelsRepository.Events;

[SourceCodeFile("PRITAVIK-CO-00472", "rev_9")]
public sealed class RepositoryChangesEventArgs : EventArgs
{
    public RepositoryChangesEventArgs(IReadOnlyList<(Type Type, EventArgs Event)> events)
    {
        Guard.ThrowIf.Argument.IsNull(events, nameof(events));

        Events = events;
    }

    public IReadOnlyList<(Type Type, EventArgs Event)> Events { get; }
}
