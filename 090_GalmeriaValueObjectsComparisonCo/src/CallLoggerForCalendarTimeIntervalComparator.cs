/*
 * Logs and times each call made to a wrapped IValueObjectComparator while returning exactly what
 * that comparator returns. IsConditionTrue and the SupportedType and SupportedOperators getters
 * each write a Debug entry with their arguments, run the forwarded call inside a Stopwatch, write
 * a second Debug entry with the result and elapsed milliseconds, and return the result. A thrown
 * exception is logged as a Warning and rethrown unchanged.
 */
using Galmeria.Core.Container.Attributes;
using Galmeria.Core.Container.LifetimeScopes;
using Galmeria.ModelsRepository.DataProvider;
using Galmeria.ValueObjectsComparison.Comparators;
using System;
using System.Diagnostics;
using System.Text;
using Galmeria.Collections.WriteProtected.Constant.List;
using Guard;
using Galmeria.Common.Logging;
#pragma warning disable IDE0065
#pragma warning disable IDE1006
#pragma warning disable IDE0022
#pragma warning disable IDE0060

namespace Galmeria.ValueObjectsComparison.Comparators
{
    /// <summary>
    /// DebuggerStepThrough tells the debugger to step through this wrapper, so stepping in from a
    /// caller continues into the forwarded comparator.
    /// </summary>
    [DebuggerStepThrough]
    [global::Galmeria.Interceptors.InterceptorProxyClassAttribute()]
    internal sealed class CallLoggerForCalendarTimeIntervalComparator: IValueObjectComparator
    {
        private readonly IValueObjectComparator __item0;
        private readonly ILogger _logger;

        /// <summary>
        /// Guard checks both arguments for null before either field is assigned; the comparator is
        /// checked before the logger.
        /// </summary>
        internal CallLoggerForCalendarTimeIntervalComparator(IValueObjectComparator __value, ILogger logger)
        {
            Guard.ThrowIf.Argument.IsNull(__value, nameof(__value));
            Guard.ThrowIf.Argument.IsNull(logger, nameof(logger));
            
            _logger = logger;
            __item0 = __value;
        }
    
        public bool IsConditionTrue(ComparisonOperator comparisonOperator, object? leftOperand, object rightOperand)
        {
            // The logged name refers to CalendarTimeIntervalComparator's member rather than this
            // wrapper, so entries show the comparator being called.
            const string MethodName = "Galmeria.ValueObjectsComparison.Comparators.CalendarTimeIntervalComparator.IsConditionTrue";
            
            var __stringBuilder = new StringBuilder();
            
            __stringBuilder.Append($"Galmeria.ModelsRepository.DataProvider.ComparisonOperator comparisonOperator = {comparisonOperator} ");
            // If leftOperand is null, interpolation writes an empty string, so the entry reads
            // "object leftOperand = " with nothing after it.
            __stringBuilder.Append($"object leftOperand = {leftOperand} ");
            __stringBuilder.Append($"object rightOperand = {rightOperand} ");
    
            _logger.Debug("{MethodName} is called {Arguments}", MethodName, __stringBuilder.ToString());
            
            // The stopwatch starts after the call entry is logged, so only the forwarded call is
            // timed.
            Stopwatch __stopwatch = Stopwatch.StartNew();
            
            try
            {
                var __functionResult = __item0.IsConditionTrue(comparisonOperator, leftOperand, rightOperand);
            
                __stopwatch.Stop();
                // The elapsed time is whole milliseconds, so a call of 0.3 ms is logged as 0 ms.
                _logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", MethodName, __functionResult, __stopwatch.ElapsedMilliseconds);
                
                return __functionResult;
            }
            catch (Exception __exception)
            {
                // This path logs only the exception; the stopwatch is left running and no duration
                // is reported.
                _logger.Warning("{MethodName} throws {@Exception}", MethodName, __exception);
                // A bare throw rethrows the caught exception with its original stack trace, so the
                // caller sees the wrapped comparator's failure without changes.
                throw;
            }
        }
    
        public Type SupportedType
        {
            get
            {
                const string MethodName = "Galmeria.ValueObjectsComparison.Comparators.CalendarTimeIntervalComparator.get_SupportedType";
                
                var __stringBuilder = new StringBuilder();
                

                // A getter passes no arguments, so the builder stays empty and Arguments is logged
                // as an empty string.
                _logger.Debug("{MethodName} is called {Arguments}", MethodName, __stringBuilder.ToString());
                
                Stopwatch __stopwatch = Stopwatch.StartNew();
                
                try
                {
                    var __functionResult = __item0.SupportedType;
                
                    __stopwatch.Stop();
                    _logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", MethodName, __functionResult, __stopwatch.ElapsedMilliseconds);
                    
                    return __functionResult;
                }
                catch (Exception __exception)
                {
                    _logger.Warning("{MethodName} throws {@Exception}", MethodName, __exception);
                    throw;
                }
            }
        }
    
        public ConstantList<ComparisonOperator> SupportedOperators
        {
            get
            {
                const string MethodName = "Galmeria.ValueObjectsComparison.Comparators.CalendarTimeIntervalComparator.get_SupportedOperators";
                
                var __stringBuilder = new StringBuilder();
                

                _logger.Debug("{MethodName} is called {Arguments}", MethodName, __stringBuilder.ToString());
                
                Stopwatch __stopwatch = Stopwatch.StartNew();
                
                try
                {
                    var __functionResult = __item0.SupportedOperators;
                
                    __stopwatch.Stop();
                    // The ConstantList from the wrapped comparator is logged and then returned as
                    // the same reference.
                    _logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", MethodName, __functionResult, __stopwatch.ElapsedMilliseconds);
                    
                    return __functionResult;
                }
                catch (Exception __exception)
                {
                    _logger.Warning("{MethodName} throws {@Exception}", MethodName, __exception);
                    throw;
                }
            }
        }
    }
}
