/*
 * Wraps another IProductInsertionValidator and passes CanAddProduct straight through to it,
 * writing a Debug entry with both products before the call. It writes a second entry with the
 * boolean result and the elapsed milliseconds after the call. If the call fails, it logs at
 * Warning and rethrows the same exception.
 */
using Galmeria.Common.Logging;
using System;
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;
using System.Text;

namespace Galmeria.ModelsRepository.Implementation.Products
{
    [global::System.Diagnostics.DebuggerStepThrough, global::Galmeria.Interceptors.InterceptorProxyClass]
    internal sealed class CallLoggerForTemplateProductInstanceChecker : global::Galmeria.ModelsRepository.Products.IProductInsertionValidator
    {
        /// <summary>
        /// The validator whose answer, error text and exceptions are returned unchanged.
        /// </summary>
        private readonly global::Galmeria.ModelsRepository.Products.IProductInsertionValidator __item0;

        private readonly global::Galmeria.Common.Logging.ILogger _logger;

        internal CallLoggerForTemplateProductInstanceChecker(
            global::Galmeria.ModelsRepository.Products.IProductInsertionValidator __value,
            global::Galmeria.Common.Logging.ILogger logger)
        {
            Guard.ThrowIf.Argument.IsNull(__value, nameof(__value));
            Guard.ThrowIf.Argument.IsNull(logger, nameof(logger));
            _logger = logger;
            __item0 = __value;
        }

        public bool CanAddProduct(global::Galmeria.ModelsRepository.Products.IReadOnlyProduct destinationProduct, global::Galmeria.ModelsRepository.Products.IReadOnlyProduct newProduct, [MaybeNullWhen(true)] out string errorDescription)
        {
            // The logged name is TemplateProductInstanceChecker.CanAddProduct, so entries appear
            // under that name rather than this wrapper's.
            const string __methodName = "Galmeria.ModelsRepository.Implementation.Products.TemplateProductInstanceChecker.CanAddProduct";
            StringBuilder __argumentsBuilder = new StringBuilder();
            __argumentsBuilder.Append($"Galmeria.ModelsRepository.Products.IReadOnlyProduct destinationProduct = {destinationProduct} ");
            // The out parameter is not part of the logged arguments, since it has no value before
            // the call.
            __argumentsBuilder.Append($"Galmeria.ModelsRepository.Products.IReadOnlyProduct newProduct = {newProduct} ");

            _logger.Debug("{MethodName} is called {Arguments}", __methodName, __argumentsBuilder.ToString());
            Stopwatch __stopwatch = Stopwatch.StartNew();
            try
            {
                // The inner validator assigns errorDescription directly. Per MaybeNullWhen(true),
                // it may be null when the result is true.
                bool __result = __item0.CanAddProduct(destinationProduct, newProduct, out errorDescription);
                __stopwatch.Stop();
                // Only the boolean is logged; the error description text never reaches the log.
                _logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", __methodName, __result, __stopwatch.ElapsedMilliseconds);
                return __result;
            }
            catch (Exception ex)
            {
                _logger.Warning("{MethodName} throws {@Exception}", __methodName, ex);
                // A bare throw keeps the inner validator's stack trace; no result is returned in
                // that case.
                throw;
            }
        }
    }
}
