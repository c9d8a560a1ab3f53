using System;

using Guard;

namespace Galmeria.Container.Implementation
{
    /// <summary>
    /// Wraps a sync cleanup callback so the disposer can tell it apart from objects and async
    /// actions on one stack.
    /// </summary>
    public sealed class DisposeAction
    {
        private readonly Action _action;

        public DisposeAction(Action action)
        {
            ThrowIf.Argument.IsNull(action, nameof(action));

            _action = action;
        }

        public void Dispose() => _action();
    }
}
