/*
 * Wraps an IConcurrentBackwardReferenceProvider so that each of its six methods is logged and
 * timed, then forwarded unchanged to the wrapped provider. Every method follows the same path. It
 * formats its input arguments into one string and writes a debug entry. It then starts a stopwatch
 * and calls the same method on the wrapped object. On success it logs the result and the elapsed
 * milliseconds at debug level and returns the result as is. On failure it logs the exception as a
 * warning and rethrows it. The only state is the wrapped object and the logger, both set once in
 * the constructor and only read afterwards.
 */
using System.Collections.Generic;
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;
using System.Text;
using Galmeria.Functional;
using Galmeria.ModelsRepository.Connection;
using Galmeria.ModelsRepository.DataProvider;
using Galmeria.ModelsRepository.Families;
using Galmeria.ModelsRepository.Products;
using Galmeria.ModelsRepository.Views;
using Galmeria.Functional;
using Galmeria.Common.Logging;
using Galmeria.Scaffolding;

namespace Galmeria.ModelsRepository.Implementation.Products
{
    /// <summary>
    /// DebuggerStepThrough makes the debugger step over these method bodies, so stepping into a
    /// call through this wrapper lands in the wrapped provider.
    /// </summary>
    [global::System.Diagnostics.DebuggerStepThrough]
    [Galmeria.Interceptors.InterceptorProxyClass]
    sealed class CallLoggerForConcurrentBackwardReferenceProvider: IConcurrentBackwardReferenceProvider
    {
        /// <summary>
        /// Target of every forwarded call; return values, out values and exceptions all come from
        /// it and pass through without change.
        /// </summary>
        readonly Galmeria.ModelsRepository.Products.IConcurrentBackwardReferenceProvider __item0;
        /// <summary>
        /// Shared by all six methods for the entry, return and exception records.
        /// </summary>
        readonly global::Galmeria.Common.Logging.ILogger _logger;

        /// <summary>
        /// Internal, so only code in the same assembly can build the wrapper around an existing
        /// provider.
        /// </summary>
        internal CallLoggerForConcurrentBackwardReferenceProvider(Galmeria.ModelsRepository.Products.IConcurrentBackwardReferenceProvider __value, global::Galmeria.Common.Logging.ILogger logger)
        {
            // Both arguments pass the null guard before either field is assigned; the methods
            // below use both fields with no further null checks.
            global::Guard.ThrowIf.Argument.IsNull(__value, nameof(__value));
            global::Guard.ThrowIf.Argument.IsNull(logger, nameof(logger));

            _logger = logger;
            __item0 = __value;
        }

        public global::System.Collections.Generic.IEnumerable<IReadOnlyProductInstance> GetTopLevelBackwardReferences(IReadOnlyProduct product, IRepositoryReadAccess readAccess, Galmeria.ModelsRepository.Connection.ObjectAccessStrategy accessStrategy)
        {
            // The logged name is this fixed string rather than the wrapper's own type name, so
            // entries are filed under ConcurrentBackwardReferenceProvider.
            var methodName = "Galmeria.ModelsRepository.Implementation.Products.ConcurrentBackwardReferenceProvider.GetTopLevelBackwardReferences";
            // Each argument is appended as declared type, name and interpolated value, followed by
            // a space. For example, a product whose ToString gives P1 yields
            // "Galmeria.ModelsRepository.Products.IReadOnlyProduct product = P1 ". A null value
            // interpolates as empty text.
            var args = new StringBuilder();
            args.Append($"Galmeria.ModelsRepository.Products.IReadOnlyProduct product = {product} ");
            args.Append($"Galmeria.ModelsRepository.Connection.IRepositoryReadAccess readAccess = {readAccess} ");
            args.Append($"Galmeria.ModelsRepository.Connection.ObjectAccessStrategy accessStrategy = {accessStrategy} ");
            // The entry is written before the stopwatch starts, so the time taken to log it is not
            // part of the measured duration. The values after the template match its two
            // placeholders in order.
            global::Galmeria.Common.Logging.LoggerExtensions.Debug(_logger, "{MethodName} is called {Arguments}", methodName, args.ToString());
            var stopwatch = global::System.Diagnostics.Stopwatch.StartNew();
            try
            {
                // Forwarded with the same three arguments. If the returned sequence is produced
                // lazily, the work done later while the caller enumerates it happens after the
                // stopwatch stops and is not counted.
                var __returnValue = __item0.GetTopLevelBackwardReferences(product, readAccess, accessStrategy);
                // Stopped before the result is logged, so the elapsed time excludes this logging
                // call.
                stopwatch.Stop();
                // The sequence object is handed to the logger as is; the wrapper itself does not
                // enumerate it before returning it to the caller.
                global::Galmeria.Common.Logging.LoggerExtensions.Debug(_logger, "{MethodName} returns {ReturnValue} for {ElapsedTime} ms", methodName, __returnValue, stopwatch.ElapsedMilliseconds);
                return __returnValue;
            }
            catch (global::System.Exception exception)
            {
                // Catches anything thrown inside the try, including a failure of the success-path
                // debug log. No elapsed time is recorded on this path.
                global::Galmeria.Common.Logging.LoggerExtensions.Warning(_logger, "{MethodName} throws {@Exception}", methodName, exception);
                // The bare throw rethrows the same exception object and keeps its original stack
                // trace.
                throw;
            }
        }

        /// <summary>
        /// Same log, time, forward and return pattern, applied to a set of product instance ids.
        /// </summary>
        public global::System.Collections.Generic.IReadOnlyCollection<ProductInstanceId> GetInstanceIdsInAllContexts(IEnumerable<ProductInstanceId> productInstanceIds, IRepositoryReadAccess readAccess, ObjectAccessStrategy accessStrategy)
        {
            var methodName = "Galmeria.ModelsRepository.Implementation.Products.ConcurrentBackwardReferenceProvider.GetInstanceIdsInAllContexts";
            var args = new StringBuilder();
            // The id sequence is shown through its own ToString; for a collection type that does
            // not override it, this gives the type name rather than the ids.
            args.Append($"System.Collections.Generic.IEnumerable<Galmeria.ModelsRepository.DataProvider.ProductInstanceId> productInstanceIds = {productInstanceIds} ");
            args.Append($"Galmeria.ModelsRepository.Connection.IRepositoryReadAccess readAccess = {readAccess} ");
            args.Append($"Galmeria.ModelsRepository.Connection.ObjectAccessStrategy accessStrategy = {accessStrategy} ");
            global::Galmeria.Common.Logging.LoggerExtensions.Debug(_logger, "{MethodName} is called {Arguments}", methodName, args.ToString());
            var stopwatch = global::System.Diagnostics.Stopwatch.StartNew();
            try
            {
                // The input sequence is passed on untouched; the wrapper never enumerates it, so a
                // single-pass sequence is still unread when the wrapped provider gets it.
                var __returnValue = __item0.GetInstanceIdsInAllContexts(productInstanceIds, readAccess, accessStrategy);
                stopwatch.Stop();
                global::Galmeria.Common.Logging.LoggerExtensions.Debug(_logger, "{MethodName} returns {ReturnValue} for {ElapsedTime} ms", methodName, __returnValue, stopwatch.ElapsedMilliseconds);
                // The collection returned is the same reference the wrapped provider produced.
                return __returnValue;
            }
            catch (global::System.Exception exception)
            {
                global::Galmeria.Common.Logging.LoggerExtensions.Warning(_logger, "{MethodName} throws {@Exception}", methodName, exception);
                throw;
            }
        }

        /// <summary>
        /// Forwards the lookup of top-level instance ids for one family id, logging the id, the
        /// read access and the strategy.
        /// </summary>
        public global::System.Collections.Generic.IEnumerable<ProductInstanceId> GetTopLevelProductInstancesAffectedByFamily(FamilyId familyId, IRepositoryReadAccess readAccess, ObjectAccessStrategy accessStrategy)
        {
            var methodName = "Galmeria.ModelsRepository.Implementation.Products.ConcurrentBackwardReferenceProvider.GetTopLevelProductInstancesAffectedByFamily";
            var args = new StringBuilder();
            args.Append($"Galmeria.ModelsRepository.DataProvider.FamilyId familyId = {familyId} ");
            args.Append($"Galmeria.ModelsRepository.Connection.IRepositoryReadAccess readAccess = {readAccess} ");
            args.Append($"Galmeria.ModelsRepository.Connection.ObjectAccessStrategy accessStrategy = {accessStrategy} ");
            global::Galmeria.Common.Logging.LoggerExtensions.Debug(_logger, "{MethodName} is called {Arguments}", methodName, args.ToString());
            var stopwatch = global::System.Diagnostics.Stopwatch.StartNew();
            try
            {
                // The family id is passed by value exactly as received; the returned sequence is
                // not enumerated here.
                var __returnValue = __item0.GetTopLevelProductInstancesAffectedByFamily(familyId, readAccess, accessStrategy);
                stopwatch.Stop();
                global::Galmeria.Common.Logging.LoggerExtensions.Debug(_logger, "{MethodName} returns {ReturnValue} for {ElapsedTime} ms", methodName, __returnValue, stopwatch.ElapsedMilliseconds);
                return __returnValue;
            }
            catch (global::System.Exception exception)
            {
                global::Galmeria.Common.Logging.LoggerExtensions.Warning(_logger, "{MethodName} throws {@Exception}", methodName, exception);
                throw;
            }
        }

        /// <summary>
        /// Only the input family is logged on entry, because product is an out parameter with no
        /// value until the wrapped call assigns it.
        /// </summary>
        public bool TryGetProductAffectedByFamily(IReadOnlyFamily family, [global::System.Diagnostics.CodeAnalysis.MaybeNullWhen(false)]out IReadOnlyProduct product)
        {
            var methodName = "Galmeria.ModelsRepository.Implementation.Products.ConcurrentBackwardReferenceProvider.TryGetProductAffectedByFamily";
            var args = new StringBuilder();
            args.Append($"Galmeria.ModelsRepository.Families.IReadOnlyFamily family = {family} ");
            global::Galmeria.Common.Logging.LoggerExtensions.Debug(_logger, "{MethodName} is called {Arguments}", methodName, args.ToString());
            var stopwatch = global::System.Diagnostics.Stopwatch.StartNew();
            try
            {
                // product is passed straight through as out, so the wrapped provider's assignment
                // is what the caller receives. Because the assignment happens inside the call, it
                // is definite on every normal return.
                var __returnValue = __item0.TryGetProductAffectedByFamily(family, 
                    out product);
                stopwatch.Stop();
                // Only the bool is logged. The found product does not appear in the log, so a true
                // entry does not show which product was found.
                global::Galmeria.Common.Logging.LoggerExtensions.Debug(_logger, "{MethodName} returns {ReturnValue} for {ElapsedTime} ms", methodName, __returnValue, stopwatch.ElapsedMilliseconds);
                return __returnValue;
            }
            catch (global::System.Exception exception)
            {
                global::Galmeria.Common.Logging.LoggerExtensions.Warning(_logger, "{MethodName} throws {@Exception}", methodName, exception);
                throw;
            }
        }
        
        /// <summary>
        /// Mirrors TryGetProductAffectedByFamily for views. By the MaybeNullWhen(false) contract,
        /// view may be null whenever the result is false.
        /// </summary>
        public bool TryGetViewAffectedByFamily(IReadOnlyFamily family, [global::System.Diagnostics.CodeAnalysis.MaybeNullWhen(false)]out IReadOnlyProductView view)
        {
            var methodName = "Galmeria.ModelsRepository.Implementation.Products.ConcurrentBackwardReferenceProvider.TryGetViewAffectedByFamily";
            var args = new StringBuilder();
            args.Append($"Galmeria.ModelsRepository.Families.IReadOnlyFamily family = {family} ");
            global::Galmeria.Common.Logging.LoggerExtensions.Debug(_logger, "{MethodName} is called {Arguments}", methodName, args.ToString());
            var stopwatch = global::System.Diagnostics.Stopwatch.StartNew();
            try
            {
                // view follows the same out path as product above; the caller gets whatever the
                // wrapped provider assigned.
                var __returnValue = __item0.TryGetViewAffectedByFamily(family, 
                    out view);
                stopwatch.Stop();
                global::Galmeria.Common.Logging.LoggerExtensions.Debug(_logger, "{MethodName} returns {ReturnValue} for {ElapsedTime} ms", methodName, __returnValue, stopwatch.ElapsedMilliseconds);
                return __returnValue;
            }
            catch (global::System.Exception exception)
            {
                global::Galmeria.Common.Logging.LoggerExtensions.Warning(_logger, "{MethodName} throws {@Exception}", methodName, exception);
                throw;
            }
        }

        /// <summary>
        /// The parameters here are named access and objectAccessStrategy, and the argument labels
        /// in the log use these names rather than readAccess and accessStrategy.
        /// </summary>
        public global::System.Collections.Generic.IEnumerable<InstanceContextId> GetAllContextsOfProduct(IReadOnlyProduct product, IRepositoryReadAccess access, Galmeria.ModelsRepository.Connection.ObjectAccessStrategy objectAccessStrategy)
        {
            var methodName = "Galmeria.ModelsRepository.Implementation.Products.ConcurrentBackwardReferenceProvider.GetAllContextsOfProduct";
            var args = new StringBuilder();
            args.Append($"Galmeria.ModelsRepository.Products.IReadOnlyProduct product = {product} ");
            args.Append($"Galmeria.ModelsRepository.Connection.IRepositoryReadAccess access = {access} ");
            args.Append($"Galmeria.ModelsRepository.Connection.ObjectAccessStrategy objectAccessStrategy = {objectAccessStrategy} ");
            global::Galmeria.Common.Logging.LoggerExtensions.Debug(_logger, "{MethodName} is called {Arguments}", methodName, args.ToString());
            var stopwatch = global::System.Diagnostics.Stopwatch.StartNew();
            try
            {
                // Forwarded in the same order; the returned context sequence passes through
                // unenumerated.
                var __returnValue = __item0.GetAllContextsOfProduct(product, access, objectAccessStrategy);
                stopwatch.Stop();
                global::Galmeria.Common.Logging.LoggerExtensions.Debug(_logger, "{MethodName} returns {ReturnValue} for {ElapsedTime} ms", methodName, __returnValue, stopwatch.ElapsedMilliseconds);
                return __returnValue;
            }
            catch (global::System.Exception exception)
            {
                global::Galmeria.Common.Logging.LoggerExtensions.Warning(_logger, "{MethodName} throws {@Exception}", methodName, exception);
                throw;
            }
        }
    }
}
