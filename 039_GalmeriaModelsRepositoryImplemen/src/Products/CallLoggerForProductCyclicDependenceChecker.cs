/*
 * Logs, times and forwards each CanAddProduct call of an IProductInsertionValidator to the wrapped
 * validator, with entries filed under ProductCyclicDependenceChecker. The flow is an entry log of
 * the destination and new product, a stopwatch around the delegated check, and an exit log of the
 * bool result and elapsed milliseconds. The out error description passes through unlogged.
 * Exceptions are logged as warnings and rethrown.
 */
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;
using System.Text;
using Galmeria.Functional;
using Galmeria.ModelsRepository.DataProvider;
using Galmeria.ModelsRepository.Products;
using Galmeria.ModelsRepository.Views;
using Galmeria.Functional;
using Galmeria.Common.Logging;
using Galmeria.Scaffolding;

namespace Galmeria.ModelsRepository.Implementation.Products
{
    [global::System.Diagnostics.DebuggerStepThrough]
    [Galmeria.Interceptors.InterceptorProxyClass]
    sealed class CallLoggerForProductCyclicDependenceChecker: IProductInsertionValidator
    {
        /// <summary>
        /// Supplies the verdict, the error text and any exception; each passes through unchanged.
        /// </summary>
        readonly Galmeria.ModelsRepository.Products.IProductInsertionValidator __item0;
        readonly global::Galmeria.Common.Logging.ILogger _logger;

        internal CallLoggerForProductCyclicDependenceChecker(Galmeria.ModelsRepository.Products.IProductInsertionValidator __value, global::Galmeria.Common.Logging.ILogger logger)
        {
            global::Guard.ThrowIf.Argument.IsNull(__value, nameof(__value));
            global::Guard.ThrowIf.Argument.IsNull(logger, nameof(logger));

            _logger = logger;
            __item0 = __value;
        }

        public bool CanAddProduct(IReadOnlyProduct destinationProduct, IReadOnlyProduct newProduct, [global::System.Diagnostics.CodeAnalysis.MaybeNullWhen(true)]out string errorDescription)
        {
            // The target name in the log is fixed here and does not depend on the wrapped
            // instance's type.
            var methodName = "Galmeria.ModelsRepository.Implementation.Products.ProductCyclicDependenceChecker.CanAddProduct";
            var args = new StringBuilder();
            // The argument text is built on every call, before the logger is invoked, so each
            // product's ToString runs once per check.
            args.Append($"Galmeria.ModelsRepository.Products.IReadOnlyProduct destinationProduct = {destinationProduct} ");
            args.Append($"Galmeria.ModelsRepository.Products.IReadOnlyProduct newProduct = {newProduct} ");
            global::Galmeria.Common.Logging.LoggerExtensions.Debug(_logger, "{MethodName} is called {Arguments}", methodName, args.ToString());
            var stopwatch = global::System.Diagnostics.Stopwatch.StartNew();
            try
            {
                // The out value is assigned by the wrapped validator inside this call, which is
                // what lets the method return it on the normal path.
                var __returnValue = __item0.CanAddProduct(destinationProduct, newProduct, 
                    out errorDescription);
                stopwatch.Stop();
                // For example, a check that returns false after 3 ms produces one entry with
                // ReturnValue false and ElapsedTime 3.
                global::Galmeria.Common.Logging.LoggerExtensions.Debug(_logger, "{MethodName} returns {ReturnValue} for {ElapsedTime} ms", methodName, __returnValue, stopwatch.ElapsedMilliseconds);
                return __returnValue;
            }
            catch (global::System.Exception exception)
            {
                global::Galmeria.Common.Logging.LoggerExtensions.Warning(_logger, "{MethodName} throws {@Exception}", methodName, exception);
                // The bare throw keeps the original stack trace and skips the success log.
                throw;
            }
        }
    }
}
