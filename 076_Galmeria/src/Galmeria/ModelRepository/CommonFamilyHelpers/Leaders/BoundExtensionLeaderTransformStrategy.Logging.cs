/*
 * Logging proxy for any ILeaderTransformStrategy, with method names fixed to
 * BoundExtensionLeaderTransformStrategy. Each of the two position methods and the
 * LeaderPositionBindingKind getter follows the same pattern. It logs the call and its arguments at
 * debug level, times the wrapped call, and logs the result with the elapsed milliseconds. If the
 * wrapped call throws, it logs a warning with the exception and rethrows it unchanged. The
 * explicit interface members send calls back through the public ones, so calls through either the
 * class or the interface are logged.
 */
using Galmeria.Interceptors;
using Galmeria.ModelsRepository.BasicData;
using Galmeria.ModelsRepository.BasicData.Leaders;
using Galmeria.ModelsRepository.BasicData.Leaders.Enums;
using Galmeria.Common.Logging;
using Galmeria.Common.ValueObjects.Common;

namespace Galmeria.ModelRepository.CommonFamilyHelpers.Leaders;

[System.Diagnostics.DebuggerStepThrough]
[InterceptorProxyClass]
internal sealed class CallLoggerForBoundExtensionLeaderTransformStrategy : ILeaderTransformStrategy
{
   /// <summary>
   /// The wrapped strategy; every member of this class forwards to it and returns its result
   /// without change.
   /// </summary>
   private readonly ILeaderTransformStrategy __item0;
   private readonly ILogger _logger;

   /// <summary>
   /// Both arguments are checked for null before any field is set, so neither field can be null
   /// afterwards.
   /// </summary>
   internal CallLoggerForBoundExtensionLeaderTransformStrategy(ILeaderTransformStrategy __value, ILogger logger)
   {
      Guard.ThrowIf.Argument.IsNull(__value);
      Guard.ThrowIf.Argument.IsNull(logger);
      _logger = logger;
      __item0 = __value;
   }

   public LeaderPositionParameters GetGlobalLeaderPositions(ILeaderBase leader, in TransformationMatrixStruct boundInstanceTransformation, in TransformationMatrixStruct worldTransformation, in TransformationMatrixStruct cameraTransformation)
   {
      // The method name is a constant string rather than taken from reflection, so renaming the
      // wrapped method leaves the old name in the logs.
      var methodName = "Galmeria.ModelRepository.CommonFamilyHelpers.Leaders.BoundExtensionLeaderTransformStrategy.GetGlobalLeaderPositions";
      var arguments = new System.Text.StringBuilder();
      // Each argument is appended through its string form with a trailing space, so the quality of
      // the log depends on the ToString of ILeaderBase and of the matrix struct.
      arguments.Append($"Galmeria.ModelsRepository.BasicData.Leaders.ILeaderBase leader = {leader} ");
      arguments.Append($"Galmeria.Common.ValueObjects.Common.TransformationMatrixStruct boundInstanceTransformation = {boundInstanceTransformation} ");
      arguments.Append($"Galmeria.Common.ValueObjects.Common.TransformationMatrixStruct worldTransformation = {worldTransformation} ");
      arguments.Append($"Galmeria.Common.ValueObjects.Common.TransformationMatrixStruct cameraTransformation = {cameraTransformation} ");
      _logger.Debug("{MethodName} is called {Arguments}", methodName, arguments.ToString());
      // Timing starts after the argument text is built and logged, so the measured time covers
      // only the wrapped call.
      var stopwatch = System.Diagnostics.Stopwatch.StartNew();
      try
      {
         // The in arguments are passed through as in, so the proxy adds no copies of the matrices
         // beyond those made to format the log text.
         var ___result = __item0.GetGlobalLeaderPositions(leader, in boundInstanceTransformation, in worldTransformation, in cameraTransformation);
         stopwatch.Stop();
         _logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", methodName, ___result, stopwatch.ElapsedMilliseconds);
         return ___result;
      }
      catch (System.Exception e)
      {
         // The exception is logged at warning level and rethrown with a bare throw, so its
         // original stack trace is kept.
         _logger.Warning("{MethodName} throws {@Exception}", methodName, e);
         throw;
      }
   }

   public LeaderFamilyPositionProperties ConvertGlobalLeaderPositionsToPositionsProperties(in LeaderPositionParameters globalPositionParameters, in TransformationMatrixStruct boundInstanceTransformation, in TransformationMatrixStruct cameraTransformation)
   {
      var methodName = "Galmeria.ModelRepository.CommonFamilyHelpers.Leaders.BoundExtensionLeaderTransformStrategy.ConvertGlobalLeaderPositionsToPositionsProperties";
      var arguments = new System.Text.StringBuilder();
      arguments.Append($"Galmeria.ModelsRepository.BasicData.LeaderPositionParameters globalPositionParameters = {globalPositionParameters} ");
      arguments.Append($"Galmeria.Common.ValueObjects.Common.TransformationMatrixStruct boundInstanceTransformation = {boundInstanceTransformation} ");
      arguments.Append($"Galmeria.Common.ValueObjects.Common.TransformationMatrixStruct cameraTransformation = {cameraTransformation} ");
      _logger.Debug("{MethodName} is called {Arguments}", methodName, arguments.ToString());
      var stopwatch = System.Diagnostics.Stopwatch.StartNew();
      try
      {
         // Forwards with the same in arguments and returns the wrapped strategy's
         // LeaderFamilyPositionProperties as is.
         var ___result = __item0.ConvertGlobalLeaderPositionsToPositionsProperties(in globalPositionParameters, in boundInstanceTransformation, in cameraTransformation);
         stopwatch.Stop();
         _logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", methodName, ___result, stopwatch.ElapsedMilliseconds);
         return ___result;
      }
      catch (System.Exception e)
      {
         _logger.Warning("{MethodName} throws {@Exception}", methodName, e);
         throw;
      }
   }

   /// <summary>
   /// The getter is logged like a method, with an empty argument list, so each lookup of the kind
   /// also appears in the debug log.
   /// </summary>
   public LeaderPositionBindingKind LeaderPositionBindingKind
   {
      get
      {
         var methodName = "Galmeria.ModelRepository.CommonFamilyHelpers.Leaders.BoundExtensionLeaderTransformStrategy.get_LeaderPositionBindingKind";
         var arguments = new System.Text.StringBuilder();
         _logger.Debug("{MethodName} is called {Arguments}", methodName, arguments.ToString());
         var stopwatch = System.Diagnostics.Stopwatch.StartNew();
         try
         {
            // Reads the kind from the wrapped instance on every call, so whatever kind it reports
            // is passed straight through.
            var ___result = __item0.LeaderPositionBindingKind;
            stopwatch.Stop();
            _logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", methodName, ___result, stopwatch.ElapsedMilliseconds);
            return ___result;
         }
         catch (System.Exception e)
         {
            _logger.Warning("{MethodName} throws {@Exception}", methodName, e);
            throw;
         }
      }
   }

   /// <summary>
   /// Explicit implementation that routes interface calls to the logging public method, so
   /// interface callers are logged too.
   /// </summary>
   LeaderPositionParameters ILeaderTransformStrategy.GetGlobalLeaderPositions(ILeaderBase leader, in TransformationMatrixStruct boundInstanceTransformation, in TransformationMatrixStruct worldTransformation, in TransformationMatrixStruct cameraTransformation)
   {
      return GetGlobalLeaderPositions(leader, in boundInstanceTransformation, in worldTransformation, in cameraTransformation);
   }

   /// <summary>
   /// Same routing for the conversion method, so it is logged whether it is called through the
   /// class or through the interface.
   /// </summary>
   LeaderFamilyPositionProperties ILeaderTransformStrategy.ConvertGlobalLeaderPositionsToPositionsProperties(in LeaderPositionParameters globalPositionParameters, in TransformationMatrixStruct boundInstanceTransformation, in TransformationMatrixStruct cameraTransformation)
   {
      return ConvertGlobalLeaderPositionsToPositionsProperties(in globalPositionParameters, in boundInstanceTransformation, in cameraTransformation);
   }
}
