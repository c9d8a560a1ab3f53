/*
 * Wraps another ILeaderTransformStrategy and adds call logging around each of its members. Every
 * public method and the property getter follow the same order: format the arguments, log the call
 * at Debug, start a stopwatch, forward to the wrapped strategy, then log the result and the
 * elapsed milliseconds. If the wrapped call throws, the exception is logged as a Warning and
 * rethrown. The explicit interface members forward to the public methods, so calls made through
 * the interface are logged as well. The class keeps no state besides the two fields set in the
 * constructor.
 */
using System;
using System.Diagnostics;
using System.Runtime.CompilerServices;
using System.Text;
using Galmeria.Core.Container;
using Galmeria.Interceptors;
using Galmeria.ModelsRepository.BasicData;
using Galmeria.ModelsRepository.BasicData.Leaders;
using Galmeria.ModelsRepository.BasicData.Leaders.Enums;
using Galmeria.ModelsRepository.PredefinedFamilies;
using Guard;
using Galmeria.Common.Logging;
using Galmeria.Common.ValueObjects.Common;

namespace Galmeria.ModelsRepository.Utils;

/// <summary>
/// DebuggerStepThrough makes the debugger step over these wrapper bodies and stop in the wrapped
/// strategy's code instead.
/// </summary>
[DebuggerStepThrough]
[InterceptorProxyClass]
internal sealed class
    CallLoggerForBoundExtensionLeaderTransformStrategy : ILeaderTransformStrategy
{
    #region Fields

    /// <summary>
    /// The wrapped strategy that does the real work; every member delegates to it, and it is never
    /// null once construction succeeds.
    /// </summary>
    private readonly ILeaderTransformStrategy __item0;
    private readonly ILogger _logger;

    #endregion

    #region Constructors

    /// <summary>
    /// Both arguments are checked before any field is assigned, so a failed guard leaves no
    /// half-built instance.
    /// </summary>
    internal CallLoggerForBoundExtensionLeaderTransformStrategy(
        ILeaderTransformStrategy __value,
        ILogger logger)
    {
        Guard.ThrowIf.Argument.IsNull(__value);
        Guard.ThrowIf.Argument.IsNull(logger);
        _logger = logger;
        __item0 = __value;
    }

    #endregion

    #region Public methods

    /// <summary>
    /// Returns exactly what the wrapped strategy returns; the logging only observes it.
    /// </summary>
    public LeaderPositionParameters GetGlobalLeaderPositions(ILeaderBase leader,
        in TransformationMatrixStruct boundInstanceTransformation, in TransformationMatrixStruct worldTransformation,
        in TransformationMatrixStruct cameraTransformation)
    {
        // The logged name is this fixed string, which names BoundExtensionLeaderTransformStrategy
        // rather than this class, so log entries read as calls to that type.
        string methodName = "Galmeria.ModelsRepository.Utils.BoundExtensionLeaderTransformStrategy.GetGlobalLeaderPositions";
        StringBuilder arguments = new StringBuilder();
        // Each value is formatted by string interpolation, which calls its ToString; a null leader
        // gives an empty text instead of throwing.
        arguments.Append($"Galmeria.ModelsRepository.BasicData.Leaders.ILeaderBase leader = {leader} ");
        arguments.Append($"Galmeria.Common.ValueObjects.Common.TransformationMatrixStruct boundInstanceTransformation = {boundInstanceTransformation} ");
        arguments.Append($"Galmeria.Common.ValueObjects.Common.TransformationMatrixStruct worldTransformation = {worldTransformation} ");
        arguments.Append($"Galmeria.Common.ValueObjects.Common.TransformationMatrixStruct cameraTransformation = {cameraTransformation} ");
        // The argument text is passed as one template value, so the whole list appears in a single
        // Debug entry.
        _logger.Debug("{MethodName} is called {Arguments}", methodName, arguments.ToString());
        // Timing starts after the call entry is logged, so the measured time covers only the
        // forwarded call.
        Stopwatch stopwatch = Stopwatch.StartNew();
        try
        {
            // Arguments are forwarded with in, so the transformation structs are passed by
            // read-only reference rather than copied again.
            LeaderPositionParameters result = __item0.GetGlobalLeaderPositions(leader, in boundInstanceTransformation,
                in worldTransformation, in cameraTransformation);
            // The stopwatch is stopped only on success; the failure path logs no elapsed time.
            stopwatch.Stop();
            // ElapsedMilliseconds is a whole number that truncates, so a call lasting 1.9 ms is
            // logged as 1 ms.
            _logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", methodName, result,
                stopwatch.ElapsedMilliseconds);
            return result;
        }
        catch (Exception exception)
        {
            // The exception object itself is handed to the logger, so its details reach the log
            // before it leaves this method.
            _logger.Warning("{MethodName} throws {@Exception}", methodName, exception);
            // A bare throw rethrows the same exception with its original stack trace, so callers
            // see the wrapped strategy's failure unchanged.
            throw;
        }
    }

    /// <summary>
    /// Same pattern as the getter above, but for a void call, so only the elapsed time is logged on
    /// success.
    /// </summary>
    public void SetGlobalLeaderPositions<T>(PredefinedFamily<T> leaderFamily,
        in LeaderPositionParameters globalPositionParameters, in TransformationMatrixStruct boundInstanceTransformation,
        in TransformationMatrixStruct cameraTransformation)
        where T : class, ILeaderBase
    {
        string methodName = "Galmeria.ModelsRepository.Utils.BoundExtensionLeaderTransformStrategy.SetGlobalLeaderPositions";
        StringBuilder arguments = new StringBuilder();
        arguments.Append($"Galmeria.ModelsRepository.PredefinedFamilies.PredefinedFamily<T> leaderFamily = {leaderFamily} ");
        arguments.Append($"Galmeria.ModelsRepository.BasicData.LeaderPositionParameters globalPositionParameters = {globalPositionParameters} ");
        arguments.Append($"Galmeria.Common.ValueObjects.Common.TransformationMatrixStruct boundInstanceTransformation = {boundInstanceTransformation} ");
        arguments.Append($"Galmeria.Common.ValueObjects.Common.TransformationMatrixStruct cameraTransformation = {cameraTransformation} ");
        _logger.Debug("{MethodName} is called {Arguments}", methodName, arguments.ToString());
        Stopwatch stopwatch = Stopwatch.StartNew();
        try
        {
            __item0.SetGlobalLeaderPositions(leaderFamily, in globalPositionParameters, in boundInstanceTransformation,
                in cameraTransformation);
            stopwatch.Stop();
            // This entry has no return value because the wrapped method returns nothing.
            _logger.Debug("{MethodName} returns for {ElapsedTime} ms", methodName, stopwatch.ElapsedMilliseconds);
        }
        catch (Exception exception)
        {
            _logger.Warning("{MethodName} throws {@Exception}", methodName, exception);
            throw;
        }
    }

    /// <summary>
    /// Forwards the unbound-position transform with the same logging and rethrow behaviour as the
    /// other methods.
    /// </summary>
    public void TransformUnboundPositions<T>(PredefinedFamily<T> leaderFamily,
        in TransformationMatrixStruct targetTransformation, in TransformationMatrixStruct cameraTransformation)
        where T : class, ILeaderBase
    {
        string methodName = "Galmeria.ModelsRepository.Utils.BoundExtensionLeaderTransformStrategy.TransformUnboundPositions";
        StringBuilder arguments = new StringBuilder();
        arguments.Append($"Galmeria.ModelsRepository.PredefinedFamilies.PredefinedFamily<T> leaderFamily = {leaderFamily} ");
        arguments.Append($"Galmeria.Common.ValueObjects.Common.TransformationMatrixStruct targetTransformation = {targetTransformation} ");
        arguments.Append($"Galmeria.Common.ValueObjects.Common.TransformationMatrixStruct cameraTransformation = {cameraTransformation} ");
        _logger.Debug("{MethodName} is called {Arguments}", methodName, arguments.ToString());
        Stopwatch stopwatch = Stopwatch.StartNew();
        try
        {
            __item0.TransformUnboundPositions(leaderFamily, in targetTransformation, in cameraTransformation);
            stopwatch.Stop();
            _logger.Debug("{MethodName} returns for {ElapsedTime} ms", methodName, stopwatch.ElapsedMilliseconds);
        }
        catch (Exception exception)
        {
            _logger.Warning("{MethodName} throws {@Exception}", methodName, exception);
            throw;
        }
    }

    #endregion

    #region Public properties

    /// <summary>
    /// The getter is logged like a method, under the name get_LeaderPositionBindingKind.
    /// </summary>
    public LeaderPositionBindingKind LeaderPositionBindingKind
    {
        get
        {
            string methodName = "Galmeria.ModelsRepository.Utils.BoundExtensionLeaderTransformStrategy.get_LeaderPositionBindingKind";
            // A property getter takes no arguments, so this builder stays empty and the Arguments
            // value is logged as an empty string.
            StringBuilder arguments = new StringBuilder();
            _logger.Debug("{MethodName} is called {Arguments}", methodName, arguments.ToString());
            Stopwatch stopwatch = Stopwatch.StartNew();
            try
            {
                LeaderPositionBindingKind result = __item0.LeaderPositionBindingKind;
                stopwatch.Stop();
                _logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", methodName, result,
                    stopwatch.ElapsedMilliseconds);
                return result;
            }
            catch (Exception exception)
            {
                _logger.Warning("{MethodName} throws {@Exception}", methodName, exception);
                throw;
            }
        }
    }

    #endregion

    #region ILeaderTransformStrategy

    /// <summary>
    /// Explicit interface implementation that calls the public method, so the logging runs whether
    /// callers use the class or the interface; AggressiveInlining asks the JIT to inline this
    /// single call.
    /// </summary>
    [MethodImpl(MethodImplOptions.AggressiveInlining)]
    LeaderPositionParameters ILeaderTransformStrategy.GetGlobalLeaderPositions(ILeaderBase leader,
        in TransformationMatrixStruct boundInstanceTransformation, in TransformationMatrixStruct worldTransformation,
        in TransformationMatrixStruct cameraTransformation)
    {
        return GetGlobalLeaderPositions(leader, in boundInstanceTransformation, in worldTransformation,
            in cameraTransformation);
    }

    /// <summary>
    /// The generic constraint is inherited from the interface declaration, so it is not repeated
    /// here.
    /// </summary>
    [MethodImpl(MethodImplOptions.AggressiveInlining)]
    void ILeaderTransformStrategy.SetGlobalLeaderPositions<T>(PredefinedFamily<T> leaderFamily,
        in LeaderPositionParameters globalPositionParameters, in TransformationMatrixStruct boundInstanceTransformation,
        in TransformationMatrixStruct cameraTransformation)
    {
        SetGlobalLeaderPositions(leaderFamily, in globalPositionParameters, in boundInstanceTransformation,
            in cameraTransformation);
    }

    /// <summary>
    /// Forwards to the logged public method like the two members above.
    /// </summary>
    [MethodImpl(MethodImplOptions.AggressiveInlining)]
    void ILeaderTransformStrategy.TransformUnboundPositions<T>(PredefinedFamily<T> leaderFamily,
        in TransformationMatrixStruct targetTransformation, in TransformationMatrixStruct cameraTransformation)
    {
        TransformUnboundPositions(leaderFamily, in targetTransformation, in cameraTransformation);
    }

    #endregion
}
