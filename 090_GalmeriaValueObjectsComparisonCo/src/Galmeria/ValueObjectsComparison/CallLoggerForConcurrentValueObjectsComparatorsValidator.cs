/*
 * Requires a wrapped object and a logger at construction, both non-null, and keeps only the
 * logger. The class defines no methods to intercept.
 */
using System.Diagnostics.CodeAnalysis;
using System.Diagnostics;
using Galmeria.Common.Logging;
namespace Galmeria.ValueObjectsComparison
{
    [DebuggerStepThrough]
    [InterceptorProxyClass]
    internal sealed class CallLoggerForConcurrentValueObjectsComparatorsValidator
    {
        internal CallLoggerForConcurrentValueObjectsComparatorsValidator(
            object __value, 
            ILogger logger)
        {
            Guard.ThrowIf.Argument.IsNull(__value);
            Guard.ThrowIf.Argument.IsNull(logger);
            _logger = logger;
        }

        private readonly ILogger _logger;
    }
}
