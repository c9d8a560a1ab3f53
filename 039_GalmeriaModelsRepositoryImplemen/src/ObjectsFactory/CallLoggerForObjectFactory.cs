/*
 * Wraps another IObjectFactory and forwards each call unchanged, logging around it. Before
 * delegating, a method logs its fixed method name and a text of its arguments at debug level. On
 * success it logs the returned value and the elapsed milliseconds. On an exception it logs a
 * warning and rethrows, so callers see the same result or exception as with the wrapped factory.
 */
#nullable enable

using System;
using System.Diagnostics;
using System.Text;
using Galmeria.Interceptors;
using Galmeria.ModelsRepository.Connection;
using Galmeria.ModelsRepository.DataProvider;
using Galmeria.ModelsRepository.Objects;
using Galmeria.Common.Logging;

namespace Galmeria.ModelsRepository.Implementation.ObjectsFactory
{
    /// <summary>
    /// With DebuggerStepThrough the debugger steps over this proxy, so stepping into a call lands
    /// in the wrapped factory's code.
    /// </summary>
    [DebuggerStepThrough]
    [InterceptorProxyClass]
    internal sealed class CallLoggerForObjectFactory:
        IObjectFactory
    {
        internal CallLoggerForObjectFactory(
            IObjectFactory value,
            ILogger logger)
        {
            // Null checks run before assignment, so a constructed proxy always holds a logger and
            // a factory to forward to.
            Guard.ThrowIf.Argument.IsNull(value, nameof(value));
            Guard.ThrowIf.Argument.IsNull(logger, nameof(logger));

            _logger = logger;

            _value = value;
        }

        private readonly ILogger _logger;

        private readonly IObjectFactory _value;

        /// <summary>
        /// The generic argument passes straight through to the wrapped factory, so the proxy adds
        /// no constraint beyond the interface's.
        /// </summary>
        public T NewObject<T>(
            IRepositoryConnectionDataAccess connection,
            ModelId modelId,
            IReadOnlyRepositoryObject? cloneFrom)
            where T: class, IRepositoryObject
        {
            // The logged method name is a fixed string, not derived from this type at run time.
            const string callMethodName = "Galmeria.ModelsRepository.Implementation.ObjectsFactory.ObjectFactory.NewObject";

            var argumentsStringBuilder = new StringBuilder();

            // Each argument is rendered through string interpolation, which calls ToString on it;
            // a null value renders as empty text, so a null cloneFrom logs as "cloneFrom = " with
            // nothing after the equals sign.
            argumentsStringBuilder.Append($"Galmeria.ModelsRepository.Connection.IRepositoryConnectionDataAccess {nameof(connection)} = {connection} ");

            argumentsStringBuilder.Append($"Galmeria.ModelsRepository.DataProvider.ModelId {nameof(modelId)} = {modelId} ");

            argumentsStringBuilder.Append($"Galmeria.ModelsRepository.Objects.IReadOnlyRepositoryObject? {nameof(cloneFrom)} = {cloneFrom} ");

            // Argument text is built and logged before delegation, so the call is recorded even if
            // the wrapped factory then throws.
            _logger.Debug(
                "{MethodName} is called {Arguments}",
                callMethodName,
                argumentsStringBuilder.ToString());

            // Only the wrapped call is timed; argument formatting and the first log entry happen
            // before the stopwatch starts.
            var sw = Stopwatch.StartNew();
            try
            {
                var result = _value.NewObject<T>(
                    connection,
                    modelId,
                    cloneFrom);

                // Stopping before the second log call keeps logging time out of the reported
                // figure; for a call that ran 12 ms, "12" is logged as ElapsedTime.
                sw.Stop();

                _logger.Debug(
                    "{MethodName} returns {ReturnValue} for {ElapsedTime} ms",
                    callMethodName,
                    result,
                    sw.ElapsedMilliseconds);

                return result;
            }
            catch(Exception exception)
            {
                _logger.Warning(
                    "{MethodName} throws {@Exception}",
                    callMethodName,
                    exception);

                // A bare throw rethrows the caught exception with its original stack trace, so
                // wrapping the factory does not change what callers catch.
                throw;
            }
        }

        /// <summary>
        /// Follows the same log, time, forward and rethrow sequence as NewObject, with the
        /// descriptor and instance id as the logged arguments.
        /// </summary>
        public IRepositoryObject CreateObjectInstance(
            IRepositoryConnectionDataAccess connection,
            IDataDescriptor dataDescriptor,
            InstanceId id)
        {
            const string callMethodName = "Galmeria.ModelsRepository.Implementation.ObjectsFactory.ObjectFactory.CreateObjectInstance";

            var argumentsStringBuilder = new StringBuilder();

            argumentsStringBuilder.Append($"Galmeria.ModelsRepository.Connection.IRepositoryConnectionDataAccess {nameof(connection)} = {connection} ");

            argumentsStringBuilder.Append($"Galmeria.ModelsRepository.DataProvider.IDataDescriptor {nameof(dataDescriptor)} = {dataDescriptor} ");

            argumentsStringBuilder.Append($"Galmeria.ModelsRepository.DataProvider.InstanceId {nameof(id)} = {id} ");

            _logger.Debug(
                "{MethodName} is called {Arguments}",
                callMethodName,
                argumentsStringBuilder.ToString());

            var sw = Stopwatch.StartNew();
            try
            {
                var result = _value.CreateObjectInstance(
                    connection,
                    dataDescriptor,
                    id);

                sw.Stop();

                _logger.Debug(
                    "{MethodName} returns {ReturnValue} for {ElapsedTime} ms",
                    callMethodName,
                    result,
                    sw.ElapsedMilliseconds);

                return result;
            }
            catch(Exception exception)
            {
                _logger.Warning(
                    "{MethodName} throws {@Exception}",
                    callMethodName,
                    exception);

                throw;
            }
        }

        /// <summary>
        /// Follows the same sequence again; only the connection and target id are logged and
        /// forwarded.
        /// </summary>
        public T NewObjectWithTargetId<T>(
            IRepositoryConnectionDataAccess connection,
            RepositoryObjectId targetId)
            where T: class, IRepositoryObject
        {
            const string callMethodName = "Galmeria.ModelsRepository.Implementation.ObjectsFactory.ObjectFactory.NewObjectWithTargetId";

            var argumentsStringBuilder = new StringBuilder();

            argumentsStringBuilder.Append($"Galmeria.ModelsRepository.Connection.IRepositoryConnectionDataAccess {nameof(connection)} = {connection} ");

            argumentsStringBuilder.Append($"Galmeria.ModelsRepository.DataProvider.RepositoryObjectId {nameof(targetId)} = {targetId} ");

            _logger.Debug(
                "{MethodName} is called {Arguments}",
                callMethodName,
                argumentsStringBuilder.ToString());

            var sw = Stopwatch.StartNew();
            try
            {
                var result = _value.NewObjectWithTargetId<T>(
                    connection,
                    targetId);

                sw.Stop();

                _logger.Debug(
                    "{MethodName} returns {ReturnValue} for {ElapsedTime} ms",
                    callMethodName,
                    result,
                    sw.ElapsedMilliseconds);

                return result;
            }
            catch(Exception exception)
            {
                _logger.Warning(
                    "{MethodName} throws {@Exception}",
                    callMethodName,
                    exception);

                throw;
            }
        }
    }
}
