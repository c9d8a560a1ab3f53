/*
 * Wraps an IConcurrentValueObjectsComparatorsProvider and logs each TryGetComparator call. It
 * writes a Debug entry with the requested type before delegating and another with the result and
 * elapsed milliseconds afterwards. A thrown exception is logged as a Warning and rethrown. Both
 * the wrapped provider and the logger are required at construction.
 */
using System.Diagnostics.CodeAnalysis;
using System.Diagnostics;
using Galmeria.Common.Logging;
using System.Text;
namespace Galmeria.ValueObjectsComparison
{
    [DebuggerStepThrough]
    [InterceptorProxyClass]
    internal sealed class CallLoggerForConcurrentValueObjectsComparatorsProvider : IConcurrentValueObjectsComparatorsProvider
    {
        private readonly IConcurrentValueObjectsComparatorsProvider __item0;internal CallLoggerForConcurrentValueObjectsComparatorsProvider(
            IConcurrentValueObjectsComparatorsProvider __value, 
            ILogger logger)
        {
            Guard.ThrowIf.Argument.IsNull(__value);
            Guard.ThrowIf.Argument.IsNull(logger);
            _logger = logger;
            __item0 = __value;
        }

        private readonly ILogger _logger;

        public bool TryGetComparator(
            Type type,
            [MaybeNullWhen(false)] out IValueObjectComparator comparator)
        {

            // The logged name is fixed to the wrapped provider's method rather than this
            // wrapper's.
            string methodName = @"Galmeria.ValueObjectsComparison.ConcurrentValueObjectsComparatorsProvider.TryGetComparator";
            StringBuilder argumentsBuilder = new StringBuilder();
            argumentsBuilder.Append($"System.Type type = {type} ");            
            _logger.Debug(@"{MethodName} is called {Arguments}", methodName, argumentsBuilder.ToString());
            Stopwatch sw = Stopwatch.StartNew();
            try
            {
                bool returnValue = __item0.TryGetComparator(type, out comparator);
                // The stopwatch stops before logging, so the reported time covers only the wrapped
                // call.
                sw.Stop();
                _logger.Debug(@"{MethodName} returns {ReturnValue} for {ElapsedTime} ms", methodName, returnValue, sw.ElapsedMilliseconds );
                return returnValue;
            }
            catch (Exception exception)
            {
                _logger.Warning(@"{MethodName} throws {@Exception}", methodName, exception);
                // A bare throw rethrows the original exception with its stack trace, so callers
                // see the same failure as without the wrapper.
                throw;
            }
        }
    }
}
