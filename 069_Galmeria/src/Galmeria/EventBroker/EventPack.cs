/*
 * Defines the payload handed to subscribers. EventMessage wraps one event argument, and EventPack
 * is a read-only list of such messages. EventPack.Create chooses between two sealed forms: one
 * holds a single message directly and the other wraps an existing list. Callers get the same list
 * contract whether there is one event or many.
 */
using System.Collections;

namespace Galmeria.EventBroker;

/// <summary>
/// Сообщение события
/// </summary>
/// <typeparam name="TEventArgs">Тип аргументов события</typeparam>
public readonly struct EventMessage<TEventArgs> where TEventArgs : EventArgs
{
    /// <inheritdoc />
    public EventMessage(TEventArgs eventArgs)
    {
        // EventMessage is a struct, so default(EventMessage<TEventArgs>) skips this constructor
        // and leaves EventArgs null.
        Guard.ThrowIf.Argument.IsNull(eventArgs);

        EventArgs = eventArgs;
    }

    /// <summary>
    /// Аргументы события
    /// </summary>
    public TEventArgs EventArgs { get; }
}

/// <summary>
/// Набор сообщений
/// </summary>
/// <typeparam name="TEventArgs">Тип аргументов события</typeparam>
public abstract class EventPack<TEventArgs> : IReadOnlyList<EventMessage<TEventArgs>> where TEventArgs : EventArgs
{
    #region Private data and constructors

    internal sealed class SingleEventPack(EventMessage<TEventArgs> message) : EventPack<TEventArgs>
    {
        public override IEnumerator<EventMessage<TEventArgs>> GetEnumerator()
        {
            yield return message;
        }

        public override int Count =>
            1;

        public override EventMessage<TEventArgs> this[int index]
        {
            get
            {
                // Count is 1, so the range passed to the guard is 0 to 0.
                Guard.ThrowIf.Argument.OutOfRange(index, 0, 0);

                return message;
            }
        }
    }

    internal sealed class MultipleEventPack : EventPack<TEventArgs>
    {
        private readonly IReadOnlyList<EventMessage<TEventArgs>> _messages;

        public MultipleEventPack(IReadOnlyList<EventMessage<TEventArgs>> messages)
        {
            Guard.ThrowIf.Argument.IsNull(messages);

            // The list is kept by reference, not copied. Later changes to a mutable list show
            // through the pack.
            _messages = messages;
        }

        public override IEnumerator<EventMessage<TEventArgs>> GetEnumerator()
        {
            return _messages.GetEnumerator();
        }

        public override int Count =>
            _messages.Count;

        /// <summary>
        /// The pack does no bounds check of its own; out-of-range indexes are left to the wrapped
        /// list.
        /// </summary>
        public override EventMessage<TEventArgs> this[int index] =>
            _messages[index];
    }

    #endregion

    /// <inheritdoc />
    public abstract int Count { get; }

    /// <inheritdoc />
    public abstract EventMessage<TEventArgs> this[int index] { get; }

    /// <inheritdoc />
    public abstract IEnumerator<EventMessage<TEventArgs>> GetEnumerator();

    /// <inheritdoc />
    IEnumerator IEnumerable.GetEnumerator()
    {
        return GetEnumerator();
    }
}

/// <summary>
/// Утилиты для работы с EventPack
/// </summary>
public static class EventPack
{
    /// <summary>
    /// Создает EventPack
    /// </summary>
    /// <typeparam name="TEventArgs">Тип аргументов события</typeparam>
    /// <param name="message">Сообщение</param>
    /// <returns>Пак событий</returns>
    public static EventPack<TEventArgs> Create<TEventArgs>(EventMessage<TEventArgs> message) where TEventArgs : EventArgs
    {
        // No null check is needed here, because the message is a struct.
        return new EventPack<TEventArgs>.SingleEventPack(message);
    }

    /// <summary>
    /// Создает EventPack
    /// </summary>
    /// <typeparam name="TEventArgs">Тип аргументов события</typeparam>
    /// <param name="messages">Сообщения</param>
    /// <returns>Пак событий</returns>
    public static EventPack<TEventArgs> Create<TEventArgs>(IReadOnlyList<EventMessage<TEventArgs>> messages) where TEventArgs : EventArgs
    {
        Guard.ThrowIf.Argument.IsNull(messages);

        // A one-element list is collapsed into the single-message form: Count 1 gives a
        // SingleEventPack holding messages[0]. Count 0 and Count 3 both fall through to
        // MultipleEventPack, and for Count 0 the result is an empty pack.
        if (messages.Count == 1)
        {
            return new EventPack<TEventArgs>.SingleEventPack(messages[0]);
        }

        return new EventPack<TEventArgs>.MultipleEventPack(messages);
    }
}
