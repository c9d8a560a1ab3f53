/*
 * Logs and times each OnProductAdding call of an IProductInsertionHook, then passes it on to the
 * wrapped hook. The sequence is: a debug entry with both arguments, a stopwatch around the
 * forwarded call, and a debug exit entry with elapsed milliseconds. A thrown exception is logged
 * as a warning and rethrown unchanged. The logged method name points at
 * CurrentSystemSetterInsertionHook.
 */
using Galmeria.Functional;
using Galmeria.ModelsRepository.DataProvider;
using Galmeria.ModelsRepository.Families;
using Galmeria.ModelsRepository.Products;
using Galmeria.ModelsRepository.Views;
using Galmeria.Functional;
using Galmeria.Common.Logging;
using Galmeria.Scaffolding;
using System;
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;
using System.Text;

namespace Galmeria.ModelsRepository.Implementation.Products
{
    [global::System.Diagnostics.DebuggerStepThrough]
    [Galmeria.Interceptors.InterceptorProxyClass]
    sealed class CallLoggerForCurrentSystemSetterInsertionHook: IProductInsertionHook
    {
        /// <summary>
        /// Receives every forwarded call; it is set once in the constructor and never replaced.
        /// </summary>
        readonly Galmeria.ModelsRepository.Implementation.Products.IProductInsertionHook __item0;
        readonly global::Galmeria.Common.Logging.ILogger _logger;

        internal CallLoggerForCurrentSystemSetterInsertionHook(Galmeria.ModelsRepository.Implementation.Products.IProductInsertionHook __value, global::Galmeria.Common.Logging.ILogger logger)
        {
            // Both values are checked before either field is stored, so OnProductAdding can use
            // the fields directly.
            global::Guard.ThrowIf.Argument.IsNull(__value, nameof(__value));
            global::Guard.ThrowIf.Argument.IsNull(logger, nameof(logger));

            _logger = logger;
            __item0 = __value;
        }

        public void OnProductAdding(IProductInstance productInstance, IProductView productView)
        {
            // This fixed string names the target in every entry, whatever concrete hook is
            // actually wrapped.
            var methodName = "Galmeria.ModelsRepository.Implementation.Products.CurrentSystemSetterInsertionHook.OnProductAdding";
            var args = new StringBuilder();
            args.Append($"Galmeria.ModelsRepository.Products.IProductInstance productInstance = {productInstance} ");
            args.Append($"Galmeria.ModelsRepository.Views.IProductView productView = {productView} ");
            global::Galmeria.Common.Logging.LoggerExtensions.Debug(_logger, "{MethodName} is called {Arguments}", methodName, args.ToString());
            var stopwatch = global::System.Diagnostics.Stopwatch.StartNew();
            try
            {
                // Any mutation of the instance or view happens inside this call; the entry log
                // above reflects only their state before it.
                __item0.OnProductAdding(productInstance, productView);
                stopwatch.Stop();
                // Elapsed milliseconds cover only the forwarded call, because the stopwatch starts
                // after the entry log and stops before this one.
                global::Galmeria.Common.Logging.LoggerExtensions.Debug(_logger, "{MethodName} returns for {ElapsedTime} ms", methodName, stopwatch.ElapsedMilliseconds);
            }
            catch (global::System.Exception exception)
            {
                global::Galmeria.Common.Logging.LoggerExtensions.Warning(_logger, "{MethodName} throws {@Exception}", methodName, exception);
                // The same exception is rethrown, so the caller sees exactly what the wrapped hook
                // threw.
                throw;
            }
        }
    }
}
