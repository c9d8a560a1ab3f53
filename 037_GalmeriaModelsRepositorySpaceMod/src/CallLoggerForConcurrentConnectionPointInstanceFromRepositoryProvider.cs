/*
 * Wraps another implementation of the connection point provider interface and logs each call
 * around it. Before delegating, it writes a debug entry with the method name and the arguments
 * rendered as "type name = value" text, then starts a stopwatch. It calls the wrapped object with
 * the same arguments, then logs the return value and the elapsed milliseconds. If the wrapped call
 * throws, it logs a warning with the exception and rethrows it, so callers get the same result or
 * exception they would get without the wrapper. The wrapper keeps no state beyond the two
 * references set in the constructor, and its methods neither depend on each other nor need any
 * call order.
 */
using Galmeria.Interceptors;
using Galmeria.Common.Logging;
using System;
using System.Text;
using Galmeria.ModelsRepository.BasicData;
using Galmeria.ModelsRepository.Connection;
using Galmeria.ModelsRepository.DataProvider;
using Galmeria.ModelsRepository.Products;
using System.Diagnostics.CodeAnalysis;
using System.Collections.Generic;

namespace Galmeria.ModelsRepository.SpaceModel
{
    /// <summary>
    /// Logs calls to methods of type <see cref="Galmeria.ModelsRepository.SpaceModel.IConcurrentConnectionPointInstanceFromRepositoryProvider" /> 
    /// </summary>
    [global::System.Diagnostics.DebuggerStepThroughAttribute()]
    [InterceptorProxyClass]
    public sealed class CallLoggerForConcurrentConnectionPointInstanceFromRepositoryProvider : global::Galmeria.ModelsRepository.SpaceModel.IConcurrentConnectionPointInstanceFromRepositoryProvider
    {
        /// <summary>
        /// Receives the "is called" and "returns" entries at debug level and failures at warning
        /// level.
        /// </summary>
        readonly Galmeria.Common.Logging.ILogger _logger;
        /// <summary>
        /// The wrapped provider that does the actual work; every public method forwards to it with
        /// unchanged arguments, including the out parameter.
        /// </summary>
        readonly global::Galmeria.ModelsRepository.SpaceModel.IConcurrentConnectionPointInstanceFromRepositoryProvider __item0;

        /// <summary>
        /// Internal, so instances can only be created inside this assembly. Both references are
        /// required: a null for either throws ArgumentNullException before any field is set, so a
        /// constructed wrapper never holds null.
        /// </summary>
        internal CallLoggerForConcurrentConnectionPointInstanceFromRepositoryProvider(global::Galmeria.ModelsRepository.SpaceModel.IConcurrentConnectionPointInstanceFromRepositoryProvider __value, Galmeria.Common.Logging.ILogger logger)
        {
            if (__value is null)
                throw new System.ArgumentNullException(nameof(__value));
            if (logger is null)
                throw new System.ArgumentNullException(nameof(logger));
            
            _logger = logger;
            __item0 = __value;
        }



        public System.Collections.Generic.IEnumerable<global::Galmeria.ModelsRepository.BasicData.ConnectionPointInstance> GetConnectionPointsOfProductInstance(global::Galmeria.ModelsRepository.Connection.IRepositoryReadAccess readAccess, global::Galmeria.ModelsRepository.Products.IReadOnlyProductInstance productInstance)
        {
            // The logged name is the concrete provider class name, not this wrapper's name, so log
            // entries read as if the provider itself were logging.
            string methodName = "Galmeria.ModelsRepository.SpaceModel.ConcurrentConnectionPointInstanceFromRepositoryProvider.GetConnectionPointsOfProductInstance";

            StringBuilder __sbArgumentList = new StringBuilder();
            // Interpolation calls ToString on each argument, and a null argument renders as empty
            // text, so "readAccess = " with nothing after it in the log means a null was passed.
            __sbArgumentList.Append($"Galmeria.ModelsRepository.Connection.IRepositoryReadAccess readAccess = {readAccess} ");
            __sbArgumentList.Append($"Galmeria.ModelsRepository.Products.IReadOnlyProductInstance productInstance = {productInstance} ");
            _logger.Debug("{MethodName} is called {Arguments}", methodName, __sbArgumentList.ToString());
            // Started only after the debug entry is written, so the measured time covers just the
            // wrapped call and not the argument formatting or logging.
            var __sw = System.Diagnostics.Stopwatch.StartNew();

            try
            {
                // With the provider in this document the returned sequence is lazy, so the time
                // and return value logged here cover only building the sequence. Repository reads
                // and predicate calls happen later, when the caller enumerates it outside this try
                // block, so errors raised then are not logged by this wrapper.
                var __retVal = __item0.GetConnectionPointsOfProductInstance(readAccess, productInstance);
                __sw.Stop();
                _logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", methodName, __retVal, __sw.ElapsedMilliseconds);
                return __retVal;
            }
            catch (Exception __ex)
            {
                // On failure the stopwatch is left running and no elapsed time is logged; only the
                // method name and the exception go out.
                _logger.Warning("{MethodName} throws {@Exception}", methodName, __ex);
                // A bare throw rethrows the same exception object and keeps its original stack
                // trace.
                throw;
            }
        }

        public System.Collections.Generic.IEnumerable<global::Galmeria.ModelsRepository.BasicData.ConnectionPointInstance> GetConnectionPointsOfProduct(global::Galmeria.ModelsRepository.Connection.IRepositoryReadAccess readAccess, global::Galmeria.ModelsRepository.Products.IReadOnlyProduct product)
        {
            string methodName = "Galmeria.ModelsRepository.SpaceModel.ConcurrentConnectionPointInstanceFromRepositoryProvider.GetConnectionPointsOfProduct";

            StringBuilder __sbArgumentList = new StringBuilder();
            __sbArgumentList.Append($"Galmeria.ModelsRepository.Connection.IRepositoryReadAccess readAccess = {readAccess} ");
            __sbArgumentList.Append($"Galmeria.ModelsRepository.Products.IReadOnlyProduct product = {product} ");
            _logger.Debug("{MethodName} is called {Arguments}", methodName, __sbArgumentList.ToString());
            var __sw = System.Diagnostics.Stopwatch.StartNew();

            try
            {
                // Same lazy-sequence behaviour as the product instance variant: a failure while
                // the result is enumerated later escapes without a warning entry from this
                // wrapper.
                var __retVal = __item0.GetConnectionPointsOfProduct(readAccess, product);
                __sw.Stop();
                _logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", methodName, __retVal, __sw.ElapsedMilliseconds);
                return __retVal;
            }
            catch (Exception __ex)
            {
                _logger.Warning("{MethodName} throws {@Exception}", methodName, __ex);
                throw;
            }
        }

        public bool TryGetConnectionPointOfProductInstanceByPredicate(global::Galmeria.ModelsRepository.Connection.IRepositoryReadAccess readAccess, global::Galmeria.ModelsRepository.Products.IReadOnlyProductInstance productInstance, System.Func<global::Galmeria.ModelsRepository.BasicData.ConnectionPointParameters, global::Galmeria.ModelsRepository.DataProvider.FamilyId, bool> predicate, [System.Diagnostics.CodeAnalysis.MaybeNullWhen(false)] out Galmeria.ModelsRepository.BasicData.ConnectionPointInstance connectionPoint)
        {
            string methodName = "Galmeria.ModelsRepository.SpaceModel.ConcurrentConnectionPointInstanceFromRepositoryProvider.TryGetConnectionPointOfProductInstanceByPredicate";

            StringBuilder __sbArgumentList = new StringBuilder();
            __sbArgumentList.Append($"Galmeria.ModelsRepository.Connection.IRepositoryReadAccess readAccess = {readAccess} ");
            __sbArgumentList.Append($"Galmeria.ModelsRepository.Products.IReadOnlyProductInstance productInstance = {productInstance} ");
            // The predicate is formatted with the delegate's ToString, which gives its type name,
            // so the log shows the signature but not what the predicate tests.
            __sbArgumentList.Append($"System.Func<Galmeria.ModelsRepository.BasicData.ConnectionPointParameters, Galmeria.ModelsRepository.DataProvider.FamilyId, bool> predicate = {predicate} ");
            _logger.Debug("{MethodName} is called {Arguments}", methodName, __sbArgumentList.ToString());
            var __sw = System.Diagnostics.Stopwatch.StartNew();

            try
            {
                // The out value is passed straight through from the wrapped call. Only the bool
                // return value appears in the log, not the connection point that was found.
                var __retVal = __item0.TryGetConnectionPointOfProductInstanceByPredicate(readAccess, productInstance, predicate, out connectionPoint);
                __sw.Stop();
                _logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", methodName, __retVal, __sw.ElapsedMilliseconds);
                return __retVal;
            }
            catch (Exception __ex)
            {
                _logger.Warning("{MethodName} throws {@Exception}", methodName, __ex);
                throw;
            }
        }

        public bool TryGetConnectionPointOfProductByPredicate(global::Galmeria.ModelsRepository.Connection.IRepositoryReadAccess readAccess, global::Galmeria.ModelsRepository.Products.IReadOnlyProduct product, System.Func<global::Galmeria.ModelsRepository.BasicData.ConnectionPointParameters, global::Galmeria.ModelsRepository.DataProvider.FamilyId, bool> predicate, [System.Diagnostics.CodeAnalysis.MaybeNullWhen(false)] out Galmeria.ModelsRepository.BasicData.ConnectionPointInstance connectionPoint)
        {
            string methodName = "Galmeria.ModelsRepository.SpaceModel.ConcurrentConnectionPointInstanceFromRepositoryProvider.TryGetConnectionPointOfProductByPredicate";

            StringBuilder __sbArgumentList = new StringBuilder();
            __sbArgumentList.Append($"Galmeria.ModelsRepository.Connection.IRepositoryReadAccess readAccess = {readAccess} ");
            __sbArgumentList.Append($"Galmeria.ModelsRepository.Products.IReadOnlyProduct product = {product} ");
            __sbArgumentList.Append($"System.Func<Galmeria.ModelsRepository.BasicData.ConnectionPointParameters, Galmeria.ModelsRepository.DataProvider.FamilyId, bool> predicate = {predicate} ");
            _logger.Debug("{MethodName} is called {Arguments}", methodName, __sbArgumentList.ToString());
            var __sw = System.Diagnostics.Stopwatch.StartNew();

            try
            {
                // Same forwarding as the product instance variant; when the wrapped call returns
                // false, connectionPoint holds whatever that call set, which the MaybeNullWhen
                // attribute allows to be null.
                var __retVal = __item0.TryGetConnectionPointOfProductByPredicate(readAccess, product, predicate, out connectionPoint);
                __sw.Stop();
                _logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", methodName, __retVal, __sw.ElapsedMilliseconds);
                return __retVal;
            }
            catch (Exception __ex)
            {
                // Caught exceptions include argument checks, such as the ArgumentNullException the
                // provider in this document throws for a null predicate, which therefore shows up
                // as a warning before being rethrown.
                _logger.Warning("{MethodName} throws {@Exception}", methodName, __ex);
                throw;
            }
        }
    }
}
