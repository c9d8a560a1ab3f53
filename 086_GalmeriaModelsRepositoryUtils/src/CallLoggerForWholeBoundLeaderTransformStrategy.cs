/*
 * Decorates an ILeaderTransformStrategy with call logging, in the same shape as
 * CallLoggerForUnboundLeaderTransformStrategy but naming WholeBoundLeaderTransformStrategy in its
 * log lines. Every member formats its inputs, emits a Debug line, and runs the wrapped member
 * under a Stopwatch. On success it logs the result and the duration; on failure it logs a Warning
 * and rethrows. Arguments and results pass through untouched, and the proxy holds no state beyond
 * its two readonly fields.
 */
using Galmeria.ModelsRepository.BasicData;
using Galmeria.ModelsRepository.BasicData.Leaders;
using Galmeria.ModelsRepository.BasicData.Leaders.Enums;
using Galmeria.ModelsRepository.PredefinedFamilies;
using Galmeria.Common.ValueObjects.Common;
using System;
using System.Text;
using Galmeria.Interceptors;
using System.Diagnostics;
using Galmeria.Common.Logging;
using Guard;

#pragma warning disable CS1591
#pragma warning disable CS1573
namespace Galmeria.ModelsRepository.Utils
{
    /// <summary>
    /// The debugger skips over this proxy's code, so stepping into a member goes straight to the
    /// wrapped strategy.
    /// </summary>
    [DebuggerStepThrough]
    [InterceptorProxyClass]
    internal sealed class CallLoggerForWholeBoundLeaderTransformStrategy : ILeaderTransformStrategy
    {
        /// <summary>
        /// Wrapped strategy; assigned once in the constructor and used by every member.
        /// </summary>
        private readonly ILeaderTransformStrategy _decorated;
        /// <summary>
        /// Target of every log line this proxy writes.
        /// </summary>
        private readonly ILogger _logger;

        /// <summary>
        /// Guard validates both dependencies before either field is stored, so a failing check
        /// leaves no partly built proxy.
        /// </summary>
        internal CallLoggerForWholeBoundLeaderTransformStrategy(ILeaderTransformStrategy decorated, ILogger logger)
        {
            Guard.ThrowIf.Argument.IsNull(decorated, nameof(decorated));
            Guard.ThrowIf.Argument.IsNull(logger, nameof(logger));
            _logger = logger;
            _decorated = decorated;
        }

        /// <summary>
        /// Returns the wrapped strategy's result unchanged after logging the leader and the three
        /// transformations it receives.
        /// </summary>
        public LeaderPositionParameters GetGlobalLeaderPositions(ILeaderBase leader, in TransformationMatrixStruct boundInstanceTransformation, in TransformationMatrixStruct worldTransformation, in TransformationMatrixStruct cameraTransformation)
        {
            // Log lines carry the wrapped type's name rather than this class's name, so they match
            // calls to the whole-bound strategy.
            const string methodName = "Galmeria.ModelsRepository.Utils.WholeBoundLeaderTransformStrategy.GetGlobalLeaderPositions";
            // Formatted eagerly on each call, whatever the log level. Each segment holds the full
            // type name, the parameter name and its interpolated value, with a trailing space.
            var arguments = new StringBuilder();
            arguments.Append($"Galmeria.ModelsRepository.BasicData.Leaders.ILeaderBase leader = {leader} ");
            arguments.Append($"Galmeria.Common.ValueObjects.Common.TransformationMatrixStruct boundInstanceTransformation = {boundInstanceTransformation} ");
            arguments.Append($"Galmeria.Common.ValueObjects.Common.TransformationMatrixStruct worldTransformation = {worldTransformation} ");
            arguments.Append($"Galmeria.Common.ValueObjects.Common.TransformationMatrixStruct cameraTransformation = {cameraTransformation} ");
            _logger.Debug("{MethodName} is called {Arguments}", methodName, arguments.ToString());
            // The timer starts after the call has been logged, so formatting and logging are not
            // counted in the reported milliseconds.
            var stopwatch = Stopwatch.StartNew();
            try
            {
                var result = _decorated.GetGlobalLeaderPositions(leader, in boundInstanceTransformation, in worldTransformation, in cameraTransformation);
                stopwatch.Stop();
                // Only a successful call reaches this line, so a failure leaves no duration or
                // result in the log.
                _logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", methodName, result, stopwatch.ElapsedMilliseconds);
                return result;
            }
            catch (Exception exception)
            {
                // The exception is passed to the logger as an argument, then rethrown with a bare
                // throw so the caller sees it unchanged.
                _logger.Warning("{MethodName} throws {@Exception}", methodName, exception);
                throw;
            }
        }

        /// <summary>
        /// Void member; the success line has no ReturnValue placeholder and records only the
        /// elapsed time.
        /// </summary>
        public void SetGlobalLeaderPositions<T>(PredefinedFamily<T> leaderFamily, in LeaderPositionParameters globalPositionParameters, in TransformationMatrixStruct boundInstanceTransformation, in TransformationMatrixStruct cameraTransformation) where T : class, ILeaderBase
        {
            const string methodName = "Galmeria.ModelsRepository.Utils.WholeBoundLeaderTransformStrategy.SetGlobalLeaderPositions";
            var arguments = new StringBuilder();
            arguments.Append($"Galmeria.ModelsRepository.PredefinedFamilies.PredefinedFamily<T> leaderFamily = {leaderFamily} ");
            arguments.Append($"Galmeria.ModelsRepository.BasicData.LeaderPositionParameters globalPositionParameters = {globalPositionParameters} ");
            arguments.Append($"Galmeria.Common.ValueObjects.Common.TransformationMatrixStruct boundInstanceTransformation = {boundInstanceTransformation} ");
            arguments.Append($"Galmeria.Common.ValueObjects.Common.TransformationMatrixStruct cameraTransformation = {cameraTransformation} ");
            _logger.Debug("{MethodName} is called {Arguments}", methodName, arguments.ToString());
            var stopwatch = Stopwatch.StartNew();
            try
            {
                _decorated.SetGlobalLeaderPositions(leaderFamily, in globalPositionParameters, in boundInstanceTransformation, in cameraTransformation);
                stopwatch.Stop();
                _logger.Debug("{MethodName} returns for {ElapsedTime} ms", methodName, stopwatch.ElapsedMilliseconds);
            }
            catch (Exception exception)
            {
                _logger.Warning("{MethodName} throws {@Exception}", methodName, exception);
                throw;
            }
        }

        /// <summary>
        /// Logs the family, target and camera transformations, then forwards them by reference to
        /// the wrapped strategy.
        /// </summary>
        public void TransformUnboundPositions<T>(PredefinedFamily<T> leaderFamily, in TransformationMatrixStruct targetTransformation, in TransformationMatrixStruct cameraTransformation) where T : class, ILeaderBase
        {
            const string methodName = "Galmeria.ModelsRepository.Utils.WholeBoundLeaderTransformStrategy.TransformUnboundPositions";
            var arguments = new StringBuilder();
            arguments.Append($"Galmeria.ModelsRepository.PredefinedFamilies.PredefinedFamily<T> leaderFamily = {leaderFamily} ");
            arguments.Append($"Galmeria.Common.ValueObjects.Common.TransformationMatrixStruct targetTransformation = {targetTransformation} ");
            arguments.Append($"Galmeria.Common.ValueObjects.Common.TransformationMatrixStruct cameraTransformation = {cameraTransformation} ");
            _logger.Debug("{MethodName} is called {Arguments}", methodName, arguments.ToString());
            var stopwatch = Stopwatch.StartNew();
            try
            {
                _decorated.TransformUnboundPositions(leaderFamily, in targetTransformation, in cameraTransformation);
                stopwatch.Stop();
                _logger.Debug("{MethodName} returns for {ElapsedTime} ms", methodName, stopwatch.ElapsedMilliseconds);
            }
            catch (Exception exception)
            {
                _logger.Warning("{MethodName} throws {@Exception}", methodName, exception);
                throw;
            }
        }

        /// <summary>
        /// Even a plain property read goes through the logging path; with no parameters, the
        /// Arguments value is an empty string.
        /// </summary>
        public LeaderPositionBindingKind LeaderPositionBindingKind
        {
            get
            {
                const string methodName = "Galmeria.ModelsRepository.Utils.WholeBoundLeaderTransformStrategy.get_LeaderPositionBindingKind";
                var arguments = new StringBuilder();
                _logger.Debug("{MethodName} is called {Arguments}", methodName, arguments.ToString());
                var stopwatch = Stopwatch.StartNew();
                try
                {
                    var result = _decorated.LeaderPositionBindingKind;
                    stopwatch.Stop();
                    _logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", methodName, result, stopwatch.ElapsedMilliseconds);
                    return result;
                }
                catch (Exception exception)
                {
                    _logger.Warning("{MethodName} throws {@Exception}", methodName, exception);
                    throw;
                }
            }
        }

        /// <summary>
        /// These explicit members route interface calls through the public logging methods, so both
        /// call paths are logged. The property has no explicit form and is served by the public
        /// getter.
        /// </summary>
        LeaderPositionParameters ILeaderTransformStrategy.GetGlobalLeaderPositions(ILeaderBase leader, in TransformationMatrixStruct boundInstanceTransformation, in TransformationMatrixStruct worldTransformation, in TransformationMatrixStruct cameraTransformation)
        {
            return GetGlobalLeaderPositions(leader, in boundInstanceTransformation, in worldTransformation, in cameraTransformation);
        }

        void ILeaderTransformStrategy.SetGlobalLeaderPositions<T>(PredefinedFamily<T> leaderFamily, in LeaderPositionParameters globalPositionParameters, in TransformationMatrixStruct boundInstanceTransformation, in TransformationMatrixStruct cameraTransformation)
        {
            SetGlobalLeaderPositions(leaderFamily, in globalPositionParameters, in boundInstanceTransformation, in cameraTransformation);
        }

        void ILeaderTransformStrategy.TransformUnboundPositions<T>(PredefinedFamily<T> leaderFamily, in TransformationMatrixStruct targetTransformation, in TransformationMatrixStruct cameraTransformation)
        {
            TransformUnboundPositions(leaderFamily, in targetTransformation, in cameraTransformation);
        }
    }
#pragma warning restore CS1573
#pragma warning restore CS1591
}
