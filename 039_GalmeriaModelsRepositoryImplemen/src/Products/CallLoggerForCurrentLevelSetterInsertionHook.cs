/*
 * Wraps an IProductInsertionHook so that each OnProductAdding call is logged with its product
 * instance and view, timed, and forwarded to the wrapped hook. Because the method returns nothing,
 * the completion entry carries only the method name and elapsed milliseconds. An exception from
 * the hook, or from the logging inside the try, is logged as a warning and rethrown unchanged.
 */
using Galmeria.Functional;
using Galmeria.ModelsRepository.DataProvider;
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
    sealed class CallLoggerForCurrentLevelSetterInsertionHook: IProductInsertionHook
    {
        /// <summary>
        /// The hook that does the real work; apart from logging, its effects on the instance and
        /// view are the only effects of a call.
        /// </summary>
        readonly Galmeria.ModelsRepository.Implementation.Products.IProductInsertionHook __item0;
        readonly global::Galmeria.Common.Logging.ILogger _logger;

        internal CallLoggerForCurrentLevelSetterInsertionHook(Galmeria.ModelsRepository.Implementation.Products.IProductInsertionHook __value, global::Galmeria.Common.Logging.ILogger logger)
        {
            global::Guard.ThrowIf.Argument.IsNull(__value, nameof(__value));
            global::Guard.ThrowIf.Argument.IsNull(logger, nameof(logger));

            _logger = logger;
            __item0 = __value;
        }

        public void OnProductAdding(IProductInstance productInstance, IProductView productView)
        {
            // Entries are filed under CurrentLevelSetterInsertionHook, the name fixed in this
            // string.
            var methodName = "Galmeria.ModelsRepository.Implementation.Products.CurrentLevelSetterInsertionHook.OnProductAdding";
            var args = new StringBuilder();
            // The text is captured before the hook runs, so it shows the instance and view as they
            // were on entry, not after any changes the hook makes.
            args.Append($"Galmeria.ModelsRepository.Products.IProductInstance productInstance = {productInstance} ");
            args.Append($"Galmeria.ModelsRepository.Views.IProductView productView = {productView} ");
            global::Galmeria.Common.Logging.LoggerExtensions.Debug(_logger, "{MethodName} is called {Arguments}", methodName, args.ToString());
            var stopwatch = global::System.Diagnostics.Stopwatch.StartNew();
            try
            {
                // Forwarded with the same two objects; any changes the hook makes to them are not
                // logged.
                __item0.OnProductAdding(productInstance, productView);
                stopwatch.Stop();
                // With no return value, this template has only the name and elapsed-time
                // placeholders.
                global::Galmeria.Common.Logging.LoggerExtensions.Debug(_logger, "{MethodName} returns for {ElapsedTime} ms", methodName, stopwatch.ElapsedMilliseconds);
            }
            catch (global::System.Exception exception)
            {
                global::Galmeria.Common.Logging.LoggerExtensions.Warning(_logger, "{MethodName} throws {@Exception}", methodName, exception);
                throw;
            }
        }
    }
}
