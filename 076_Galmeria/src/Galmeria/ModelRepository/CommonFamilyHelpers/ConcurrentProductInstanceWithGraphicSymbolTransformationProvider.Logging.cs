/*
 * Wraps another IConcurrentProductInstanceWithGraphicSymbolTransformationProvider and logs every
 * call to GetProductInstanceWithGraphicSymbolTransformation. Each call writes a debug entry with
 * both matrix arguments, then times the wrapped call. On success it writes a debug line with the
 * result and the elapsed milliseconds. On failure it writes a warning with the exception and
 * rethrows it, so callers see exactly what the wrapped provider does.
 */
using Galmeria.Interceptors;
using Galmeria.Common.Logging;
using Galmeria.Common.ValueObjects.Common;

namespace Galmeria.ModelRepository.CommonFamilyHelpers;

[System.Diagnostics.DebuggerStepThrough]
[InterceptorProxyClass]
public sealed class CallLoggerForConcurrentProductInstanceWithGraphicSymbolTransformationProvider : IConcurrentProductInstanceWithGraphicSymbolTransformationProvider
{
   private readonly IConcurrentProductInstanceWithGraphicSymbolTransformationProvider __item0;
   private readonly ILogger _logger;

   /// <summary>
   /// Both arguments are null-checked before either field is assigned, so a constructed wrapper
   /// always holds a target and a logger.
   /// </summary>
   internal CallLoggerForConcurrentProductInstanceWithGraphicSymbolTransformationProvider(IConcurrentProductInstanceWithGraphicSymbolTransformationProvider __value, ILogger logger)
   {
      Guard.ThrowIf.Argument.IsNull(__value);
      Guard.ThrowIf.Argument.IsNull(logger);
      _logger = logger;
      __item0 = __value;
   }

   public TransformationMatrixStruct GetProductInstanceWithGraphicSymbolTransformation(TransformationMatrixStruct initialProductInstanceTransformation, TransformationMatrixStruct viewProjectionTransformation)
   {
      // The fixed name refers to the wrapped provider's method rather than this class, so the log
      // lines read as coming from that type.
      var methodName = "Galmeria.ModelRepository.CommonFamilyHelpers.ConcurrentProductInstanceWithGraphicSymbolTransformationProvider.GetProductInstanceWithGraphicSymbolTransformation";
      var arguments = new System.Text.StringBuilder();
      arguments.Append($"Galmeria.Common.ValueObjects.Common.TransformationMatrixStruct initialProductInstanceTransformation = {initialProductInstanceTransformation} ");
      arguments.Append($"Galmeria.Common.ValueObjects.Common.TransformationMatrixStruct viewProjectionTransformation = {viewProjectionTransformation} ");
      _logger.Debug("{MethodName} is called {Arguments}", methodName, arguments.ToString());
      // The stopwatch starts only after the entry line is logged, so formatting the arguments is
      // not counted in the reported time.
      var stopwatch = System.Diagnostics.Stopwatch.StartNew();
      try
      {
         var ___result = __item0.GetProductInstanceWithGraphicSymbolTransformation(initialProductInstanceTransformation, viewProjectionTransformation);
         stopwatch.Stop();
         _logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", methodName, ___result, stopwatch.ElapsedMilliseconds);
         return ___result;
      }
      catch (System.Exception e)
      {
         // A bare throw keeps the original stack trace, and no elapsed time is logged on this
         // path.
         _logger.Warning("{MethodName} throws {@Exception}", methodName, e);
         throw;
      }
   }
}
