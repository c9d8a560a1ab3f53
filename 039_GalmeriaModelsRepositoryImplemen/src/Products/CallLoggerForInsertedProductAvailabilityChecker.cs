/*
 * Wraps an IProductInsertionValidator so each CanAddProduct check is logged with its two products,
 * timed, and delegated to the wrapped validator. The verdict and the out error text come straight
 * from that validator. Only the bool verdict and the elapsed milliseconds reach the log on
 * success. An exception is logged as a warning and rethrown.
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
    sealed class CallLoggerForInsertedProductAvailabilityChecker: IProductInsertionValidator
    {
        /// <summary>
        /// The validator that decides; this wrapper never changes its verdict or error text.
        /// </summary>
        readonly Galmeria.ModelsRepository.Products.IProductInsertionValidator __item0;
        readonly global::Galmeria.Common.Logging.ILogger _logger;

        internal CallLoggerForInsertedProductAvailabilityChecker(Galmeria.ModelsRepository.Products.IProductInsertionValidator __value, global::Galmeria.Common.Logging.ILogger logger)
        {
            global::Guard.ThrowIf.Argument.IsNull(__value, nameof(__value));
            global::Guard.ThrowIf.Argument.IsNull(logger, nameof(logger));

            _logger = logger;
            __item0 = __value;
        }

        /// <summary>
        /// Under MaybeNullWhen(true), errorDescription may be null when the result is true, meaning
        /// the product can be added; on false it carries the wrapped validator's explanation.
        /// </summary>
        public bool CanAddProduct(IReadOnlyProduct destinationProduct, IReadOnlyProduct newProduct, [global::System.Diagnostics.CodeAnalysis.MaybeNullWhen(true)]out string errorDescription)
        {
            var methodName = "Galmeria.ModelsRepository.Implementation.Products.InsertedProductAvailabilityChecker.CanAddProduct";
            var args = new StringBuilder();
            // Both products are shown through their ToString; a null product appears as empty text
            // after the equals sign.
            args.Append($"Galmeria.ModelsRepository.Products.IReadOnlyProduct destinationProduct = {destinationProduct} ");
            args.Append($"Galmeria.ModelsRepository.Products.IReadOnlyProduct newProduct = {newProduct} ");
            global::Galmeria.Common.Logging.LoggerExtensions.Debug(_logger, "{MethodName} is called {Arguments}", methodName, args.ToString());
            var stopwatch = global::System.Diagnostics.Stopwatch.StartNew();
            try
            {
                // errorDescription is passed straight through as out, so its value is whatever the
                // wrapped validator assigned.
                var __returnValue = __item0.CanAddProduct(destinationProduct, newProduct, 
                    out errorDescription);
                stopwatch.Stop();
                // Only the verdict is logged, so a false result appears without its error
                // description.
                global::Galmeria.Common.Logging.LoggerExtensions.Debug(_logger, "{MethodName} returns {ReturnValue} for {ElapsedTime} ms", methodName, __returnValue, stopwatch.ElapsedMilliseconds);
                return __returnValue;
            }
            catch (global::System.Exception exception)
            {
                // No elapsed time is recorded when the check throws.
                global::Galmeria.Common.Logging.LoggerExtensions.Warning(_logger, "{MethodName} throws {@Exception}", methodName, exception);
                throw;
            }
        }
    }
}
