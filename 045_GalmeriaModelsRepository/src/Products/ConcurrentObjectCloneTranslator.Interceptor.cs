/*
 * Wraps clone translators in logging proxies that record each call, its arguments, its result and
 * elapsed time, then pass the call through unchanged. Each proxy holds the translator it decorates
 * and a logger, both required non-null at construction. A call writes a Debug "is called" entry,
 * starts a stopwatch, and forwards to the decorated translator. On success it stops the stopwatch
 * and logs the return value with the milliseconds taken. On an exception it logs a Warning and
 * rethrows, so callers see the same outcome as without the proxy.
 */
using Galmeria.Interceptors;
using Galmeria.ModelsRepository.CloneComparer;
using Galmeria.ModelsRepository.Objects;
using Galmeria.Common.Logging;
using System;
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;
using System.Text;

namespace Galmeria.ModelsRepository.Products
{
    /// <summary>
    /// Logging proxy whose log entries carry the method names of
    /// ConcurrentConfigurationCloneTranslator. DebuggerStepThrough makes the debugger step over
    /// this wrapper code, so stepping lands in the decorated translator.
    /// </summary>
    [DebuggerStepThrough]
    [InterceptorProxyClass]
    public sealed class CallLoggerForConcurrentConfigurationCloneTranslator : IConcurrentObjectCloneTranslator
    {
        /// <summary>
        /// The translator that does the real work. Every member forwards to it and returns its
        /// result unchanged.
        /// </summary>
        private readonly IConcurrentObjectCloneTranslator _decorated;
        private readonly ILogger _logger;

        /// <summary>
        /// Internal, so proxies are built inside this assembly. A null translator or logger is
        /// rejected before any field is set.
        /// </summary>
        internal CallLoggerForConcurrentConfigurationCloneTranslator(IConcurrentObjectCloneTranslator decorated, ILogger logger)
        {
            Guard.ThrowIf.Argument.IsNull(decorated, nameof(decorated));
            Guard.ThrowIf.Argument.IsNull(logger, nameof(logger));

            _logger = logger;
            _decorated = decorated;
        }

        /// <summary>
        /// Forwards the translation and hands back the decorated translator's out value as is. If
        /// the decorated call throws, the exception propagates and no value is returned.
        /// </summary>
        public bool TryTranslateObject(IReadOnlyRepositoryRootObject destinationRootObject, IReadOnlyRepositoryObject sourceObject,
            [MaybeNullWhen(false)] out IReadOnlyRepositoryObject translatedObject)
        {
            // Fixed name written into every log entry, so entries can be grouped by the translated
            // method whatever the proxy class is called.
            const string methodName = "Galmeria.ModelsRepository.Products.ConcurrentConfigurationCloneTranslator.TryTranslateObject";

            // Each argument is rendered through string interpolation, which uses its ToString.
            // This happens on every call, even when Debug output is discarded.
            var arguments = new StringBuilder();
            arguments.Append($"Galmeria.ModelsRepository.Objects.IReadOnlyRepositoryRootObject destinationRootObject = {destinationRootObject} ");
            arguments.Append($"Galmeria.ModelsRepository.Objects.IReadOnlyRepositoryObject sourceObject = {sourceObject} ");
            _logger.Debug("{MethodName} is called {Arguments}", methodName, arguments.ToString());

            // Timing starts only after the "is called" entry, so building the argument text is not
            // counted in the elapsed time.
            var stopwatch = Stopwatch.StartNew();
            try
            {
                // The stopwatch is stopped only on success, so a failing call is logged without
                // any elapsed time.
                var result = _decorated.TryTranslateObject(destinationRootObject, sourceObject, out translatedObject);
                stopwatch.Stop();
                _logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", methodName, result, stopwatch.ElapsedMilliseconds);
                return result;
            }
            catch (Exception e)
            {
                // The bare throw rethrows the original exception with its stack trace intact, so
                // the proxy leaves error handling unchanged.
                _logger.Warning("{MethodName} throws {@Exception}", methodName, e);
                throw;
            }
        }

        /// <summary>
        /// The property getter is proxied the same way as the method. No arguments are appended,
        /// and the logged return value is the Type reported by the decorated translator.
        /// </summary>
        public Type ObjectType
        {
            get
            {
                const string methodName = "Galmeria.ModelsRepository.Products.ConcurrentConfigurationCloneTranslator.get_ObjectType";

                var arguments = new StringBuilder();
                _logger.Debug("{MethodName} is called {Arguments}", methodName, arguments.ToString());

                var stopwatch = Stopwatch.StartNew();
                try
                {
                    var result = _decorated.ObjectType;
                    stopwatch.Stop();
                    _logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", methodName, result, stopwatch.ElapsedMilliseconds);
                    return result;
                }
                catch (Exception e)
                {
                    _logger.Warning("{MethodName} throws {@Exception}", methodName, e);
                    throw;
                }
            }
        }
    }

    /// <summary>
    /// Same logging proxy as above, but its entries carry the ConcurrentProductCloneTranslator
    /// method names. That is the only difference, so a change to one class's logging pattern should
    /// be repeated in the other.
    /// </summary>
    [DebuggerStepThrough]
    [InterceptorProxyClass]
    public sealed class CallLoggerForConcurrentProductCloneTranslator : IConcurrentObjectCloneTranslator
    {
        private readonly IConcurrentObjectCloneTranslator _decorated;
        private readonly ILogger _logger;

        internal CallLoggerForConcurrentProductCloneTranslator(IConcurrentObjectCloneTranslator decorated, ILogger logger)
        {
            Guard.ThrowIf.Argument.IsNull(decorated, nameof(decorated));
            Guard.ThrowIf.Argument.IsNull(logger, nameof(logger));

            _logger = logger;
            _decorated = decorated;
        }

        public bool TryTranslateObject(IReadOnlyRepositoryRootObject destinationRootObject, IReadOnlyRepositoryObject sourceObject,
            [MaybeNullWhen(false)] out IReadOnlyRepositoryObject translatedObject)
        {
            const string methodName = "Galmeria.ModelsRepository.Products.ConcurrentProductCloneTranslator.TryTranslateObject";

            var arguments = new StringBuilder();
            arguments.Append($"Galmeria.ModelsRepository.Objects.IReadOnlyRepositoryRootObject destinationRootObject = {destinationRootObject} ");
            arguments.Append($"Galmeria.ModelsRepository.Objects.IReadOnlyRepositoryObject sourceObject = {sourceObject} ");
            _logger.Debug("{MethodName} is called {Arguments}", methodName, arguments.ToString());

            var stopwatch = Stopwatch.StartNew();
            try
            {
                var result = _decorated.TryTranslateObject(destinationRootObject, sourceObject, out translatedObject);
                stopwatch.Stop();
                _logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", methodName, result, stopwatch.ElapsedMilliseconds);
                return result;
            }
            catch (Exception e)
            {
                _logger.Warning("{MethodName} throws {@Exception}", methodName, e);
                throw;
            }
        }

        public Type ObjectType
        {
            get
            {
                const string methodName = "Galmeria.ModelsRepository.Products.ConcurrentProductCloneTranslator.get_ObjectType";

                var arguments = new StringBuilder();
                _logger.Debug("{MethodName} is called {Arguments}", methodName, arguments.ToString());

                var stopwatch = Stopwatch.StartNew();
                try
                {
                    var result = _decorated.ObjectType;
                    stopwatch.Stop();
                    _logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", methodName, result, stopwatch.ElapsedMilliseconds);
                    return result;
                }
                catch (Exception e)
                {
                    _logger.Warning("{MethodName} throws {@Exception}", methodName, e);
                    throw;
                }
            }
        }
    }
}
