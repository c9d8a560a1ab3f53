namespace Galmeria.EventBroker;

/// <summary>
/// Объявляет реализацию стратегии исполнения подписанных на событие делегатов
/// </summary>
[AttributeUsage(AttributeTargets.Class, Inherited = false, AllowMultiple = false)]
public sealed class RaiseExecutorStrategyAttribute : Attribute
{
    /// <inheritdoc />
    public RaiseExecutorStrategyAttribute(Type markerInterface)
    {
        // The marker interface is required so the executor strategy can be matched to its
        // declaring interface.
        Guard.ThrowIf.Argument.IsNull(markerInterface);

        MarkerInterface = markerInterface;
    }

    /// <summary>
    /// Интерфейс маркер стратегии
    /// </summary>
    public Type MarkerInterface { get; }
}
