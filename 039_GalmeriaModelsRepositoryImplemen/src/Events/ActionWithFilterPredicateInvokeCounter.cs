/*
 * Wraps a filtered action with a mutable invoke count and a CanInvoke flag, which starts true; the
 * constructor rejects a null action.
 */
using System;

namespace Galmeria.ModelsRepository.Implementation.Events
{
    internal sealed class ActionWithFilterPredicateInvokeCounter<T> where T : EventArgs
    {
        internal ActionWithFilterPredicateInvokeCounter(ActionWithFilterPredicate<T> action)
        {
            Guard.ThrowIf.Argument.IsNull(action, nameof(action));
            Action = action;
            CanInvoke = true;
        }

        internal ActionWithFilterPredicate<T> Action { get; }
        internal int InvokeCount { get; set; }
        internal bool CanInvoke { get; set; }
    }
}
