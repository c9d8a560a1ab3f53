/*
 * Wraps one object that acts as both a leader transformer and a global position provider, and
 * passes each call on to it with debug logging around the call. Each method first builds a
 * qualified method name and a text of its input arguments and logs them at debug level. It then
 * times the inner call with a stopwatch and logs the result, or only the completion, together with
 * the elapsed milliseconds. If the inner call throws, the exception is logged as a warning and
 * rethrown unchanged. The explicit interface members forward to the public ones, so calls made
 * through either interface reach the same logging path.
 */
using Galmeria.Interceptors;
using Galmeria.ModelRepository.CommonFamilyHelpers;
using Galmeria.ModelRepository.CommonFamilyHelpers.Leaders;
using Galmeria.ModelsRepository.BasicData;
using Galmeria.ModelsRepository.BasicData.Leaders;
using Galmeria.ModelsRepository.BasicData.Leaders.Enums;
using Galmeria.ModelsRepository.Connection;
using Galmeria.ModelsRepository.DataProvider;
using Galmeria.ModelsRepository.PredefinedFamilies;
using Guard;
using Galmeria.Common.Logging;
using Galmeria.Common.ValueObjects.Common;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Text;

namespace Galmeria.ModelsRepository.Utils;

/// <summary>
/// The debugger steps over these wrapper bodies, so stepping into a call does not stop inside the
/// logging code.
/// </summary>
[DebuggerStepThrough]
[InterceptorProxyClass]
internal sealed class CallLoggerForConcurrentLeaderTransformer : IConcurrentLeaderTransformer, IConcurrentLeaderGlobalPositionProvider
{
    /// <summary>
    /// Both this field and the next refer to the one object given to the constructor. Keeping two
    /// typed views lets each method call the member of the interface that declares it, without
    /// casting on every call.
    /// </summary>
    private readonly IConcurrentLeaderGlobalPositionProvider _globalPositionProvider;
    private readonly IConcurrentLeaderTransformer _leaderTransformer;
    /// <summary>
    /// Receives every entry written here: the call entry and the return entry at debug level, and
    /// the failure entry at warning level.
    /// </summary>
    private readonly ILogger _logger;

    /// <summary>
    /// The wrapped object is taken as a plain object so that a single instance can supply both
    /// interfaces. It must implement both of them, or construction fails.
    /// </summary>
    internal CallLoggerForConcurrentLeaderTransformer(object __value, ILogger logger)
    {
        // Casting null to an interface yields null without an error, so only this check stops a
        // null inner object from being stored and failing later on the first forwarded call.
        Guard.ThrowIf.Argument.IsNull<object>(__value, "__value");
        Guard.ThrowIf.Argument.IsNull<ILogger>(logger, "logger");
        _logger = logger;
        // An explicit cast throws InvalidCastException when the object lacks the interface, so a
        // mismatched object is rejected here rather than at call time.
        _globalPositionProvider = (IConcurrentLeaderGlobalPositionProvider)__value;
        _leaderTransformer = (IConcurrentLeaderTransformer)__value;
    }

    /// <summary>
    /// Logs, times and forwards the unbound-only global position query to the position provider
    /// view of the wrapped object.
    /// </summary>
    public LeaderPositionParameters GetGlobalPositionsTransformingOnlyUnbound(ILeaderBase leader, in TransformationMatrixStruct boundInstanceTransformation, in TransformationMatrixStruct worldTransformation, in TransformationMatrixStruct cameraTransformation)
    {
        // The logged name points to the wrapped class, not to this wrapper, so log entries read as
        // if the wrapped class had been called directly.
        var methodName = "Galmeria.ModelsRepository.Utils.ConcurrentLeaderTransformer.GetGlobalPositionsTransformingOnlyUnbound";
        // Each argument is written as its full type name, its parameter name and its value text. A
        // trailing space separates the entries, so four matrices give four space-separated
        // segments in one string.
        var arguments = new StringBuilder();
        arguments.Append($"Galmeria.ModelsRepository.BasicData.Leaders.ILeaderBase leader = {leader} ");
        arguments.Append($"Galmeria.Common.ValueObjects.Common.TransformationMatrixStruct boundInstanceTransformation = {boundInstanceTransformation} ");
        arguments.Append($"Galmeria.Common.ValueObjects.Common.TransformationMatrixStruct worldTransformation = {worldTransformation} ");
        arguments.Append($"Galmeria.Common.ValueObjects.Common.TransformationMatrixStruct cameraTransformation = {cameraTransformation} ");
        // The argument text is finished before the stopwatch starts, so the time spent formatting
        // it is not part of the measured duration.
        LoggerExtensions.Debug(_logger, "{MethodName} is called {Arguments}", methodName, arguments.ToString());
        var stopwatch = Stopwatch.StartNew();
        try
        {
            // The matrices are passed on by reference, exactly as the caller supplied them.
            var result = _globalPositionProvider.GetGlobalPositionsTransformingOnlyUnbound(leader, in boundInstanceTransformation, in worldTransformation, in cameraTransformation);
            stopwatch.Stop();
            // The elapsed time is whole milliseconds, cut off rather than rounded. A call taking
            // 0.7 ms logs 0, and one taking 12.9 ms logs 12.
            LoggerExtensions.Debug(_logger, "{MethodName} returns {ReturnValue} for {ElapsedTime} ms", methodName, result, stopwatch.ElapsedMilliseconds);
            return result;
        }
        catch (Exception exception)
        {
            // On failure the stopwatch is never stopped or read, so no duration is logged for
            // calls that throw.
            LoggerExtensions.Warning(_logger, "{MethodName} throws {@Exception}", methodName, exception);
            // A bare rethrow keeps the original stack trace, so callers see the exception exactly
            // as if the wrapper were absent.
            throw;
        }
    }

    /// <summary>
    /// Same logging pattern as the unbound-only query, but it forwards to the whole-leader variant
    /// of the position provider.
    /// </summary>
    public LeaderPositionParameters GetGlobalPositionsTransformingWholeLeader(ILeaderBase leader, in TransformationMatrixStruct boundInstanceTransformation, in TransformationMatrixStruct worldTransformation, in TransformationMatrixStruct cameraTransformation)
    {
        var methodName = "Galmeria.ModelsRepository.Utils.ConcurrentLeaderTransformer.GetGlobalPositionsTransformingWholeLeader";
        var arguments = new StringBuilder();
        arguments.Append($"Galmeria.ModelsRepository.BasicData.Leaders.ILeaderBase leader = {leader} ");
        arguments.Append($"Galmeria.Common.ValueObjects.Common.TransformationMatrixStruct boundInstanceTransformation = {boundInstanceTransformation} ");
        arguments.Append($"Galmeria.Common.ValueObjects.Common.TransformationMatrixStruct worldTransformation = {worldTransformation} ");
        arguments.Append($"Galmeria.Common.ValueObjects.Common.TransformationMatrixStruct cameraTransformation = {cameraTransformation} ");
        LoggerExtensions.Debug(_logger, "{MethodName} is called {Arguments}", methodName, arguments.ToString());
        var stopwatch = Stopwatch.StartNew();
        try
        {
            var result = _globalPositionProvider.GetGlobalPositionsTransformingWholeLeader(leader, in boundInstanceTransformation, in worldTransformation, in cameraTransformation);
            stopwatch.Stop();
            LoggerExtensions.Debug(_logger, "{MethodName} returns {ReturnValue} for {ElapsedTime} ms", methodName, result, stopwatch.ElapsedMilliseconds);
            return result;
        }
        catch (Exception exception)
        {
            LoggerExtensions.Warning(_logger, "{MethodName} throws {@Exception}", methodName, exception);
            throw;
        }
    }

    /// <summary>
    /// Only the two inputs appear in the argument text. The out list of dependencies is not logged
    /// at entry, and it is not part of the return entry either, which shows just the position
    /// result.
    /// </summary>
    public LeaderPositionParameters GetGlobalPositionsWithDependencies(IRepositoryReadAccess readAccess, ILeaderBase leader, out IReadOnlyList<FamilyId> dependencies)
    {
        var methodName = "Galmeria.ModelsRepository.Utils.ConcurrentLeaderTransformer.GetGlobalPositionsWithDependencies";
        var arguments = new StringBuilder();
        arguments.Append($"Galmeria.ModelsRepository.Connection.IRepositoryReadAccess readAccess = {readAccess} ");
        arguments.Append($"Galmeria.ModelsRepository.BasicData.Leaders.ILeaderBase leader = {leader} ");
        LoggerExtensions.Debug(_logger, "{MethodName} is called {Arguments}", methodName, arguments.ToString());
        var stopwatch = Stopwatch.StartNew();
        try
        {
            // The caller's out variable is handed straight to the inner call, so it receives
            // whatever list the wrapped object assigns. When the inner call throws, the caller
            // gets the exception instead.
            var result = _leaderTransformer.GetGlobalPositionsWithDependencies(readAccess, leader, out dependencies);
            stopwatch.Stop();
            LoggerExtensions.Debug(_logger, "{MethodName} returns {ReturnValue} for {ElapsedTime} ms", methodName, result, stopwatch.ElapsedMilliseconds);
            return result;
        }
        catch (Exception exception)
        {
            LoggerExtensions.Warning(_logger, "{MethodName} throws {@Exception}", methodName, exception);
            throw;
        }
    }

    /// <summary>
    /// The inner method returns nothing, so the completion entry carries only the method name and
    /// the elapsed time.
    /// </summary>
    public void BindLeaderPositionToProductInstance<T>(IRepositoryReadAccess readAccess, PredefinedFamily<T> leaderFamily, LeaderPositionBindingKind bindingKind, ProductInstanceId productInstanceIdToBind) where T : class, ILeaderBase
    {
        var methodName = "Galmeria.ModelsRepository.Utils.ConcurrentLeaderTransformer.BindLeaderPositionToProductInstance";
        var arguments = new StringBuilder();
        arguments.Append($"Galmeria.ModelsRepository.Connection.IRepositoryReadAccess readAccess = {readAccess} ");
        // The type text keeps the literal T, so the actual type argument is visible only through
        // the value text of leaderFamily.
        arguments.Append($"Galmeria.ModelsRepository.PredefinedFamilies.PredefinedFamily<T> leaderFamily = {leaderFamily} ");
        arguments.Append($"Galmeria.ModelsRepository.BasicData.Leaders.Enums.LeaderPositionBindingKind bindingKind = {bindingKind} ");
        arguments.Append($"Galmeria.ModelsRepository.DataProvider.ProductInstanceId productInstanceIdToBind = {productInstanceIdToBind} ");
        LoggerExtensions.Debug(_logger, "{MethodName} is called {Arguments}", methodName, arguments.ToString());
        var stopwatch = Stopwatch.StartNew();
        try
        {
            _leaderTransformer.BindLeaderPositionToProductInstance<T>(readAccess, leaderFamily, bindingKind, productInstanceIdToBind);
            stopwatch.Stop();
            LoggerExtensions.Debug(_logger, "{MethodName} returns for {ElapsedTime} ms", methodName, stopwatch.ElapsedMilliseconds);
        }
        catch (Exception exception)
        {
            LoggerExtensions.Warning(_logger, "{MethodName} throws {@Exception}", methodName, exception);
            throw;
        }
    }

    /// <summary>
    /// This overload logs under the same method name as the one above. The two are told apart in
    /// the log only by whether globalPositionParameters appears in the argument text.
    /// </summary>
    public void BindLeaderPositionToProductInstance<T>(IRepositoryReadAccess readAccess, PredefinedFamily<T> leaderFamily, LeaderPositionBindingKind bindingKind, ProductInstanceId productInstanceIdToBind, in LeaderPositionParameters globalPositionParameters) where T : class, ILeaderBase
    {
        var methodName = "Galmeria.ModelsRepository.Utils.ConcurrentLeaderTransformer.BindLeaderPositionToProductInstance";
        var arguments = new StringBuilder();
        arguments.Append($"Galmeria.ModelsRepository.Connection.IRepositoryReadAccess readAccess = {readAccess} ");
        arguments.Append($"Galmeria.ModelsRepository.PredefinedFamilies.PredefinedFamily<T> leaderFamily = {leaderFamily} ");
        arguments.Append($"Galmeria.ModelsRepository.BasicData.Leaders.Enums.LeaderPositionBindingKind bindingKind = {bindingKind} ");
        arguments.Append($"Galmeria.ModelsRepository.DataProvider.ProductInstanceId productInstanceIdToBind = {productInstanceIdToBind} ");
        arguments.Append($"Galmeria.ModelsRepository.BasicData.LeaderPositionParameters globalPositionParameters = {globalPositionParameters} ");
        LoggerExtensions.Debug(_logger, "{MethodName} is called {Arguments}", methodName, arguments.ToString());
        var stopwatch = Stopwatch.StartNew();
        try
        {
            // The position parameters are forwarded by reference, unchanged, together with the
            // binding target.
            _leaderTransformer.BindLeaderPositionToProductInstance<T>(readAccess, leaderFamily, bindingKind, productInstanceIdToBind, in globalPositionParameters);
            stopwatch.Stop();
            LoggerExtensions.Debug(_logger, "{MethodName} returns for {ElapsedTime} ms", methodName, stopwatch.ElapsedMilliseconds);
        }
        catch (Exception exception)
        {
            LoggerExtensions.Warning(_logger, "{MethodName} throws {@Exception}", methodName, exception);
            throw;
        }
    }

    /// <summary>
    /// Forwards a change of binding kind for the given family. The argument text records the
    /// requested kind, and the completion entry reports the elapsed time.
    /// </summary>
    public void SetPositionBindingKind<T>(IRepositoryReadAccess readAccess, PredefinedFamily<T> leaderFamily, LeaderPositionBindingKind newBindingKind) where T : class, ILeaderBase
    {
        var methodName = "Galmeria.ModelsRepository.Utils.ConcurrentLeaderTransformer.SetPositionBindingKind";
        var arguments = new StringBuilder();
        arguments.Append($"Galmeria.ModelsRepository.Connection.IRepositoryReadAccess readAccess = {readAccess} ");
        arguments.Append($"Galmeria.ModelsRepository.PredefinedFamilies.PredefinedFamily<T> leaderFamily = {leaderFamily} ");
        arguments.Append($"Galmeria.ModelsRepository.BasicData.Leaders.Enums.LeaderPositionBindingKind newBindingKind = {newBindingKind} ");
        LoggerExtensions.Debug(_logger, "{MethodName} is called {Arguments}", methodName, arguments.ToString());
        var stopwatch = Stopwatch.StartNew();
        try
        {
            _leaderTransformer.SetPositionBindingKind<T>(readAccess, leaderFamily, newBindingKind);
            stopwatch.Stop();
            LoggerExtensions.Debug(_logger, "{MethodName} returns for {ElapsedTime} ms", methodName, stopwatch.ElapsedMilliseconds);
        }
        catch (Exception exception)
        {
            LoggerExtensions.Warning(_logger, "{MethodName} throws {@Exception}", methodName, exception);
            throw;
        }
    }

    /// <summary>
    /// Forwards an explicit set of global positions for the family. The parameters are logged
    /// before the call, so a failing call still leaves the values it was asked to apply in the log.
    /// </summary>
    public void SetGlobalPositions<T>(IRepositoryReadAccess readAccess, PredefinedFamily<T> leaderFamily, in LeaderPositionParameters globalPositionParameters) where T : class, ILeaderBase
    {
        var methodName = "Galmeria.ModelsRepository.Utils.ConcurrentLeaderTransformer.SetGlobalPositions";
        var arguments = new StringBuilder();
        arguments.Append($"Galmeria.ModelsRepository.Connection.IRepositoryReadAccess readAccess = {readAccess} ");
        arguments.Append($"Galmeria.ModelsRepository.PredefinedFamilies.PredefinedFamily<T> leaderFamily = {leaderFamily} ");
        arguments.Append($"Galmeria.ModelsRepository.BasicData.LeaderPositionParameters globalPositionParameters = {globalPositionParameters} ");
        LoggerExtensions.Debug(_logger, "{MethodName} is called {Arguments}", methodName, arguments.ToString());
        var stopwatch = Stopwatch.StartNew();
        try
        {
            _leaderTransformer.SetGlobalPositions<T>(readAccess, leaderFamily, in globalPositionParameters);
            stopwatch.Stop();
            LoggerExtensions.Debug(_logger, "{MethodName} returns for {ElapsedTime} ms", methodName, stopwatch.ElapsedMilliseconds);
        }
        catch (Exception exception)
        {
            LoggerExtensions.Warning(_logger, "{MethodName} throws {@Exception}", methodName, exception);
            throw;
        }
    }

    /// <summary>
    /// Forwards a shift of the leader position by the given vector. The vector's text appears in
    /// the argument entry.
    /// </summary>
    public void TransformLeaderPosition<T>(IRepositoryReadAccess readAccess, PredefinedFamily<T> leaderFamily, in SpaceVector modelShift) where T : class, ILeaderBase
    {
        var methodName = "Galmeria.ModelsRepository.Utils.ConcurrentLeaderTransformer.TransformLeaderPosition";
        var arguments = new StringBuilder();
        arguments.Append($"Galmeria.ModelsRepository.Connection.IRepositoryReadAccess readAccess = {readAccess} ");
        arguments.Append($"Galmeria.ModelsRepository.PredefinedFamilies.PredefinedFamily<T> leaderFamily = {leaderFamily} ");
        arguments.Append($"Galmeria.Common.ValueObjects.Common.SpaceVector modelShift = {modelShift} ");
        LoggerExtensions.Debug(_logger, "{MethodName} is called {Arguments}", methodName, arguments.ToString());
        var stopwatch = Stopwatch.StartNew();
        try
        {
            _leaderTransformer.TransformLeaderPosition<T>(readAccess, leaderFamily, in modelShift);
            stopwatch.Stop();
            LoggerExtensions.Debug(_logger, "{MethodName} returns for {ElapsedTime} ms", methodName, stopwatch.ElapsedMilliseconds);
        }
        catch (Exception exception)
        {
            LoggerExtensions.Warning(_logger, "{MethodName} throws {@Exception}", methodName, exception);
            throw;
        }
    }

    /// <summary>
    /// Same shape as TransformLeaderPosition, but it forwards to the extension line variant. The
    /// two entries differ only in their logged method name.
    /// </summary>
    public void TransformExtensionLinePosition<T>(IRepositoryReadAccess readAccess, PredefinedFamily<T> leaderFamily, in SpaceVector modelShift) where T : class, ILeaderBase
    {
        var methodName = "Galmeria.ModelsRepository.Utils.ConcurrentLeaderTransformer.TransformExtensionLinePosition";
        var arguments = new StringBuilder();
        arguments.Append($"Galmeria.ModelsRepository.Connection.IRepositoryReadAccess readAccess = {readAccess} ");
        arguments.Append($"Galmeria.ModelsRepository.PredefinedFamilies.PredefinedFamily<T> leaderFamily = {leaderFamily} ");
        arguments.Append($"Galmeria.Common.ValueObjects.Common.SpaceVector modelShift = {modelShift} ");
        LoggerExtensions.Debug(_logger, "{MethodName} is called {Arguments}", methodName, arguments.ToString());
        var stopwatch = Stopwatch.StartNew();
        try
        {
            _leaderTransformer.TransformExtensionLinePosition<T>(readAccess, leaderFamily, in modelShift);
            stopwatch.Stop();
            LoggerExtensions.Debug(_logger, "{MethodName} returns for {ElapsedTime} ms", methodName, stopwatch.ElapsedMilliseconds);
        }
        catch (Exception exception)
        {
            LoggerExtensions.Warning(_logger, "{MethodName} throws {@Exception}", methodName, exception);
            throw;
        }
    }

    /// <summary>
    /// Unlike the other transforms here, this one takes no read access, so its argument text lists
    /// only the family and the matrix.
    /// </summary>
    public void TransformUnboundPositions<T>(PredefinedFamily<T> leaderFamily, TransformationMatrix modelTransformation) where T : class, ILeaderBase
    {
        var methodName = "Galmeria.ModelsRepository.Utils.ConcurrentLeaderTransformer.TransformUnboundPositions";
        var arguments = new StringBuilder();
        arguments.Append($"Galmeria.ModelsRepository.PredefinedFamilies.PredefinedFamily<T> leaderFamily = {leaderFamily} ");
        // This matrix is the TransformationMatrix type, not the TransformationMatrixStruct used by
        // the position queries. Its logged text comes from that type's own string form.
        arguments.Append($"Galmeria.Common.ValueObjects.Common.TransformationMatrix modelTransformation = {modelTransformation} ");
        LoggerExtensions.Debug(_logger, "{MethodName} is called {Arguments}", methodName, arguments.ToString());
        var stopwatch = Stopwatch.StartNew();
        try
        {
            _leaderTransformer.TransformUnboundPositions<T>(leaderFamily, modelTransformation);
            stopwatch.Stop();
            LoggerExtensions.Debug(_logger, "{MethodName} returns for {ElapsedTime} ms", methodName, stopwatch.ElapsedMilliseconds);
        }
        catch (Exception exception)
        {
            LoggerExtensions.Warning(_logger, "{MethodName} throws {@Exception}", methodName, exception);
            throw;
        }
    }

    /// <summary>
    /// Forwards a whole-leader transform that uses both the read access and the model matrix, with
    /// the same logging and timing as the other transforms.
    /// </summary>
    public void TransformWholeLeader<T>(IRepositoryReadAccess readAccess, PredefinedFamily<T> leaderFamily, TransformationMatrix modelTransformation) where T : class, ILeaderBase
    {
        var methodName = "Galmeria.ModelsRepository.Utils.ConcurrentLeaderTransformer.TransformWholeLeader";
        var arguments = new StringBuilder();
        arguments.Append($"Galmeria.ModelsRepository.Connection.IRepositoryReadAccess readAccess = {readAccess} ");
        arguments.Append($"Galmeria.ModelsRepository.PredefinedFamilies.PredefinedFamily<T> leaderFamily = {leaderFamily} ");
        arguments.Append($"Galmeria.Common.ValueObjects.Common.TransformationMatrix modelTransformation = {modelTransformation} ");
        LoggerExtensions.Debug(_logger, "{MethodName} is called {Arguments}", methodName, arguments.ToString());
        var stopwatch = Stopwatch.StartNew();
        try
        {
            _leaderTransformer.TransformWholeLeader<T>(readAccess, leaderFamily, modelTransformation);
            stopwatch.Stop();
            LoggerExtensions.Debug(_logger, "{MethodName} returns for {ElapsedTime} ms", methodName, stopwatch.ElapsedMilliseconds);
        }
        catch (Exception exception)
        {
            LoggerExtensions.Warning(_logger, "{MethodName} throws {@Exception}", methodName, exception);
            throw;
        }
    }

    /// <summary>
    /// Calls made through an IConcurrentLeaderTransformer reference use this member. It forwards to
    /// the public overload, so interface callers get the same entry, timing and failure logging.
    /// </summary>
    void IConcurrentLeaderTransformer.BindLeaderPositionToProductInstance<T>(IRepositoryReadAccess readAccess, PredefinedFamily<T> leaderFamily, LeaderPositionBindingKind bindingKind, ProductInstanceId productInstanceIdToBind, in LeaderPositionParameters globalPositionParameters)
    {
        BindLeaderPositionToProductInstance<T>(readAccess, leaderFamily, bindingKind, productInstanceIdToBind, in globalPositionParameters);
    }

    /// <summary>
    /// Forwards interface calls to the public SetGlobalPositions, passing the parameters on by
    /// reference.
    /// </summary>
    void IConcurrentLeaderTransformer.SetGlobalPositions<T>(IRepositoryReadAccess readAccess, PredefinedFamily<T> leaderFamily, in LeaderPositionParameters globalPositionParameters)
    {
        SetGlobalPositions<T>(readAccess, leaderFamily, in globalPositionParameters);
    }

    /// <summary>
    /// Forwards interface calls to the public TransformLeaderPosition, so the shift is logged and
    /// timed in one place.
    /// </summary>
    void IConcurrentLeaderTransformer.TransformLeaderPosition<T>(IRepositoryReadAccess readAccess, PredefinedFamily<T> leaderFamily, in SpaceVector modelShift)
    {
        TransformLeaderPosition<T>(readAccess, leaderFamily, in modelShift);
    }

    /// <summary>
    /// Forwards interface calls to the public TransformExtensionLinePosition with the same shift
    /// vector.
    /// </summary>
    void IConcurrentLeaderTransformer.TransformExtensionLinePosition<T>(IRepositoryReadAccess readAccess, PredefinedFamily<T> leaderFamily, in SpaceVector modelShift)
    {
        TransformExtensionLinePosition<T>(readAccess, leaderFamily, in modelShift);
    }

    /// <summary>
    /// Calls made through an IConcurrentLeaderGlobalPositionProvider reference land here. They
    /// forward to the public logging method and return its result unchanged.
    /// </summary>
    LeaderPositionParameters IConcurrentLeaderGlobalPositionProvider.GetGlobalPositionsTransformingOnlyUnbound(ILeaderBase leader, in TransformationMatrixStruct boundInstanceTransformation, in TransformationMatrixStruct worldTransformation, in TransformationMatrixStruct cameraTransformation)
    {
        return GetGlobalPositionsTransformingOnlyUnbound(leader, in boundInstanceTransformation, in worldTransformation, in cameraTransformation);
    }

    /// <summary>
    /// Forwards interface calls to the public whole-leader query and returns the position result it
    /// produces.
    /// </summary>
    LeaderPositionParameters IConcurrentLeaderGlobalPositionProvider.GetGlobalPositionsTransformingWholeLeader(ILeaderBase leader, in TransformationMatrixStruct boundInstanceTransformation, in TransformationMatrixStruct worldTransformation, in TransformationMatrixStruct cameraTransformation)
    {
        return GetGlobalPositionsTransformingWholeLeader(leader, in boundInstanceTransformation, in worldTransformation, in cameraTransformation);
    }
}
