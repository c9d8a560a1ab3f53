/*
 * Wraps an asynchronous cleanup delegate so Disposer can stack and await it. Each DisposeAsync
 * call invokes the delegate again.
 */
using System;
using System.Threading.Tasks;

using Guard;

namespace Galmeria.Container.Implementation
{
    public sealed class DisposeAsyncAction
    {
        private readonly Func<ValueTask> _func;

        public DisposeAsyncAction(Func<ValueTask> func)
        {
            ThrowIf.Argument.IsNull(func, nameof(func));

            _func = func;
        }

        public ValueTask DisposeAsync() => _func();
    }
}
