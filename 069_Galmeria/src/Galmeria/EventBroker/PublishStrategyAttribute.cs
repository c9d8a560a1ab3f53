namespace Galmeria.EventBroker;

/// <summary>
/// Объявляет реализацию стратегии публикации событий
/// </summary>
[AttributeUsage(AttributeTargets.Class, Inherited = false, AllowMultiple = false)]
public sealed class PublishStrategyAttribute : Attribute
{
    /// <inheritdoc />
    public PublishStrategyAttribute(Type markerInterface)
    {
        // The marker interface is required; a strategy without one could not be looked up.
        Guard.ThrowIf.Argument.IsNull(markerInterface);

        MarkerInterface = markerInterface;
    }

    /// <summary>
    /// Интерфейс маркер стратегии
    /// </summary>
    public Type MarkerInterface { get; }
}
