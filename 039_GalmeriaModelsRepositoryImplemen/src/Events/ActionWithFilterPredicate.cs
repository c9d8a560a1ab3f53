namespace Galmeria.ModelsRepository.Implementation.Events;

/// <summary>
/// An event action with the predicate that decides whether it runs for given event arguments.
/// </summary>
internal sealed class ActionWithFilterPredicate<T> where T : EventArgs
{
    public ActionWithFilterPredicate(Action<T> action, Func<T, bool> filterPredicate)
    {
        Guard.ThrowIf.Argument.IsNull(action);
        Guard.ThrowIf.Argument.IsNull(filterPredicate);
        Action = action;
        FilterPredicate = filterPredicate;
    }

    public Action<T> Action { get; }

    public Func<T, bool> FilterPredicate { get; }
}
