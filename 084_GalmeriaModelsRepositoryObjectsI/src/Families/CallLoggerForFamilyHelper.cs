/*
 * Wraps another IFamilyHelper and passes each of its three calls through unchanged, adding Debug
 * logs and timing around each one. Every method follows the same order: it writes the arguments
 * into a text, logs the call, starts a stopwatch, calls the wrapped object, then stops the
 * stopwatch and logs the result with the elapsed milliseconds. If the wrapped call throws, it logs
 * a Warning with the exception and rethrows it. The only state is the two readonly fields, which
 * are set once in the constructor.
 */
using System;
using System.Diagnostics;
using System.Text;
using Galmeria.ModelsRepository.Connection;
using Galmeria.ModelsRepository.DataProvider;
using Galmeria.ModelsRepository.Families;
using Galmeria.ModelsRepository.Implementation;
using Galmeria.Common.Logging;

namespace Galmeria.ModelsRepository.Objects.Implementation.Families;

/// <summary>
/// The debugger steps over this class, so stepping into a call lands in the wrapped helper.
/// </summary>
[DebuggerStepThrough]
[Interceptors.InterceptorProxyClass]
internal sealed class CallLoggerForFamilyHelper : IFamilyHelper
{
    private readonly IFamilyHelper _decoratedObject;
    private readonly ILogger _logger;

    internal CallLoggerForFamilyHelper(IFamilyHelper decoratedObject, ILogger logger)
    {
        // Both arguments are rejected if null before anything is stored, so the methods below use
        // the fields without checks.
        Guard.ThrowIf.Argument.IsNull(decoratedObject);
        Guard.ThrowIf.Argument.IsNull(logger);

        _logger = logger;
        _decoratedObject = decoratedObject;
    }

    public FamilyFacadeId GetFamilyFacadeId(FamilyId familyId, IRepositoryConnectionDataAccess dataAccess)
    {
        // The logged name is the wrapped implementation's full method name, not this class's, so
        // the log entries name FamilyHelper.
        var method = "Galmeria.ModelsRepository.Objects.Implementation.Families.FamilyHelper.GetFamilyFacadeId";

        // Each argument is written as "type name = value " with a trailing space, and the value
        // comes from its ToString, so two arguments give one line with both pairs.
        var arguments = new StringBuilder();
        arguments.Append($"Galmeria.ModelsRepository.DataProvider.FamilyId familyId = {familyId} ");
        arguments.Append($"Galmeria.ModelsRepository.Connection.IRepositoryConnectionDataAccess dataAccess = {dataAccess} ");

        _logger.Debug("{MethodName} is called {Arguments}", method, arguments.ToString());

        var stopwatch = Stopwatch.StartNew();
        try
        {
            var returnValue = _decoratedObject.GetFamilyFacadeId(familyId, dataAccess);

            // The stopwatch stops before the log call, so the elapsed time covers only the wrapped
            // call.
            stopwatch.Stop();
            _logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", method, returnValue, stopwatch.ElapsedMilliseconds);

            return returnValue;
        }
        catch (Exception exception)
        {
            _logger.Warning("{MethodName} throws {@Exception}", method, exception);

            // A bare throw keeps the original stack trace, and no return log is written for a
            // failed call.
            throw;
        }

    }

    public bool TryGetFamilyOwnerKind(FamilyId familyId, IRepositoryConnectionDataAccess dataAccess, out FamilyOwnerKind familyOwnerKind)
    {
        var method = "Galmeria.ModelsRepository.Objects.Implementation.Families.FamilyHelper.TryGetFamilyOwnerKind";

        var arguments = new StringBuilder();
        arguments.Append($"Galmeria.ModelsRepository.DataProvider.FamilyId familyId = {familyId} ");
        arguments.Append($"Galmeria.ModelsRepository.Connection.IRepositoryConnectionDataAccess dataAccess = {dataAccess} ");

        _logger.Debug("{MethodName} is called {Arguments}", method, arguments.ToString());

        var stopwatch = Stopwatch.StartNew();
        try
        {
            // Only the bool result is logged, while the out value set by the wrapped call reaches
            // the caller without being logged.
            var returnValue = _decoratedObject.TryGetFamilyOwnerKind(familyId, dataAccess, out familyOwnerKind);

            stopwatch.Stop();
            _logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", method, returnValue, stopwatch.ElapsedMilliseconds);

            return returnValue;
        }
        catch (Exception exception)
        {
            _logger.Warning("{MethodName} throws {@Exception}", method, exception);

            throw;
        }

    }

    public bool TryGetFamilyOwner(FamilyId familyId, IRepositoryConnectionDataAccess dataAccess, out OneOfFamilyOwners familyOwner)
    {
        var method = "Galmeria.ModelsRepository.Objects.Implementation.Families.FamilyHelper.TryGetFamilyOwner";

        var arguments = new StringBuilder();
        arguments.Append($"Galmeria.ModelsRepository.DataProvider.FamilyId familyId = {familyId} ");
        arguments.Append($"Galmeria.ModelsRepository.Connection.IRepositoryConnectionDataAccess dataAccess = {dataAccess} ");

        _logger.Debug("{MethodName} is called {Arguments}", method, arguments.ToString());

        var stopwatch = Stopwatch.StartNew();
        try
        {
            var returnValue = _decoratedObject.TryGetFamilyOwner(familyId, dataAccess, out familyOwner);

            stopwatch.Stop();
            _logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", method, returnValue, stopwatch.ElapsedMilliseconds);

            return returnValue;
        }
        catch (Exception exception)
        {
            _logger.Warning("{MethodName} throws {@Exception}", method, exception);

            throw;
        }

    }

}
