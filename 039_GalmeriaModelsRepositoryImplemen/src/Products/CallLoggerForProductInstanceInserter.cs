/*
 * #nullable enable turns on nullable annotations for this file, so the MaybeNullWhen attributes on
 * the two out parameters take part in the compiler's null analysis here. The class wraps an
 * IProductInstanceInserter and logs each TryAddProductInstance call with its destination,
 * instantiated product and view. It then times the forwarded call and logs the bool result with
 * the elapsed milliseconds. The created instance and the error text are returned through out
 * parameters unlogged. Exceptions are logged as warnings and rethrown.
 */
#nullable enable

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
    sealed class CallLoggerForProductInstanceInserter: IProductInstanceInserter
    {
        /// <summary>
        /// The inserter that performs the insertion; this wrapper adds logging only and no
        /// behaviour of its own.
        /// </summary>
        readonly Galmeria.ModelsRepository.Products.IProductInstanceInserter __item0;
        readonly global::Galmeria.Common.Logging.ILogger _logger;

        internal CallLoggerForProductInstanceInserter(Galmeria.ModelsRepository.Products.IProductInstanceInserter __value, global::Galmeria.Common.Logging.ILogger logger)
        {
            global::Guard.ThrowIf.Argument.IsNull(__value, nameof(__value));
            global::Guard.ThrowIf.Argument.IsNull(logger, nameof(logger));

            _logger = logger;
            __item0 = __value;
        }

        /// <summary>
        /// The two outs have opposite contracts. productInstance may be null when the result is
        /// false, and errorDescription may be null when it is true, so a caller reads
        /// productInstance on success and errorDescription on failure.
        /// </summary>
        public bool TryAddProductInstance(IProduct destinationProduct, IProduct instantiatedProduct, IProductView productView, [global::System.Diagnostics.CodeAnalysis.MaybeNullWhen(false)]out IProductInstance productInstance, [global::System.Diagnostics.CodeAnalysis.MaybeNullWhen(true)]out string errorDescription)
        {
            var methodName = "Galmeria.ModelsRepository.Implementation.Products.ProductInstanceInserter.TryAddProductInstance";
            var args = new StringBuilder();
            // Only the three inputs are logged on entry; neither out parameter has a value before
            // the call.
            args.Append($"Galmeria.ModelsRepository.Products.IProduct destinationProduct = {destinationProduct} ");
            args.Append($"Galmeria.ModelsRepository.Products.IProduct instantiatedProduct = {instantiatedProduct} ");
            args.Append($"Galmeria.ModelsRepository.Views.IProductView productView = {productView} ");
            global::Galmeria.Common.Logging.LoggerExtensions.Debug(_logger, "{MethodName} is called {Arguments}", methodName, args.ToString());
            var stopwatch = global::System.Diagnostics.Stopwatch.StartNew();
            try
            {
                // Both outs are forwarded directly, so the wrapped inserter assigns them and the
                // caller receives those values.
                var __returnValue = __item0.TryAddProductInstance(destinationProduct, instantiatedProduct, productView, 
                    out productInstance, 
                    out errorDescription);
                stopwatch.Stop();
                // Only the bool is logged, so neither the new instance nor the error text appears
                // in the log.
                global::Galmeria.Common.Logging.LoggerExtensions.Debug(_logger, "{MethodName} returns {ReturnValue} for {ElapsedTime} ms", methodName, __returnValue, stopwatch.ElapsedMilliseconds);
                return __returnValue;
            }
            catch (global::System.Exception exception)
            {
                // A failure is logged as a warning with the exception and no timing; any out
                // values the caller holds should not be relied on after a throw.
                global::Galmeria.Common.Logging.LoggerExtensions.Warning(_logger, "{MethodName} throws {@Exception}", methodName, exception);
                throw;
            }
        }
    }
}
