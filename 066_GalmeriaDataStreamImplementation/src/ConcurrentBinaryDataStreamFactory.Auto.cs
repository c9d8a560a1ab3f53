/*
 * Wraps an object that implements the three data stream factory interfaces and logs every call
 * made to it. Before each call it writes a debug entry with the method name and arguments.
 * Afterwards it writes either a debug entry with the return value and elapsed milliseconds, or a
 * warning with the exception, which is then rethrown unchanged. Each method forwards to the
 * interface field that matches the member it implements, and the wrapped object does all the real
 * work.
 */
#nullable enable

using System;
using System.ComponentModel;
using System.Diagnostics;
using System.IO;
using System.Text;
using Galmeria.Common.Logging;
using Galmeria.Interceptors;
using Galmeria.DataStream;

namespace Galmeria.DataStream.Implementation 
{
    /// <summary>
    /// DebuggerStepThrough keeps the debugger from stepping into this forwarding code.
    /// </summary>
    [DebuggerStepThrough]
    [InterceptorProxyClass]
    internal sealed class CallLoggerForConcurrentBinaryDataStreamFactory
        : IConcurrentSeekableBinaryDataStreamFactory
    {
        /// <summary>
        /// The same wrapped object is held once per interface, so each call goes through the
        /// interface that declares it.
        /// </summary>
        private readonly IConcurrentBinaryDataStreamFactory __item0;
        private readonly IConcurrentSeekableBinaryDataStreamFactory __item1;
        private readonly IConcurrentSeekableByMarkersBinaryDataStreamFactory __item2;
        private readonly ILogger _logger;
        internal CallLoggerForConcurrentBinaryDataStreamFactory(
            object __value,
            ILogger logger)
        {
            ThrowIf.Argument.IsNull(__value, nameof(__value));
            ThrowIf.Argument.IsNull(logger, nameof(logger));
            _logger = logger;
            // The casts run at construction, so an object missing any of the three interfaces
            // fails here with InvalidCastException rather than on a later call.
            __item0 = (IConcurrentBinaryDataStreamFactory)__value;
            __item1 = (IConcurrentSeekableBinaryDataStreamFactory)__value;
            __item2 = (IConcurrentSeekableByMarkersBinaryDataStreamFactory)__value;
        }
        public IDataStream CreateDataStream([Localizable(false)] string filePath,bool isReadOnly)
        {
            // Both CreateDataStream overloads log under this same name, so only the argument list
            // tells them apart in the log.
            const string __methodName =
"Galmeria.DataStream.Implementation.ConcurrentBinaryDataStreamFactory.CreateDataStream";
            var __sb = new StringBuilder();
            // Arguments are formatted by interpolation, so a null filePath shows as empty text.
            __sb.Append($"string filePath = {filePath} ");
            __sb.Append($"bool isReadOnly = {isReadOnly} ");
            // The stopwatch starts after this entry is written, so the time spent logging is not
            // counted in the reported duration.
            _logger.Debug(
                "{MethodName} is called {Arguments}",
                __methodName,
                __sb
                    .ToString()); var __stopwatch = Stopwatch.StartNew();
            try
            {
                var __result = __item0.CreateDataStream(
                    filePath,
                    isReadOnly);
                __stopwatch.Stop();
                _logger.Debug(
                    "{MethodName} returns {ReturnValue} for {ElapsedTime} ms",
                    __methodName,
                    __result,
                    __stopwatch.ElapsedMilliseconds);
                return __result;
            }
            catch (Exception __e)
            {
                // Failures are logged without the elapsed time, and the bare throw keeps the
                // original stack trace.
                _logger.Warning(
                    "{MethodName} throws {@Exception}",
                    __methodName,
                    __e);
                throw;
            }
        }

        public IDataStream CreateDataStream(System.IO.Stream stream)
        {
            const string __methodName =
"Galmeria.DataStream.Implementation.ConcurrentBinaryDataStreamFactory.CreateDataStream";
            var __sb = new StringBuilder();
            // Stream does not override ToString, so the log shows the stream's type name unless a
            // derived stream overrides it.
            __sb.Append($"System.IO.Stream stream = {stream} ");
            _logger.Debug(
                "{MethodName} is called {Arguments}",
                __methodName,
                __sb
                    .ToString()); var __stopwatch = Stopwatch.StartNew();
            try
            {
                var __result = __item0.CreateDataStream(stream);
                __stopwatch.Stop();
                _logger.Debug(
                    "{MethodName} returns {ReturnValue} for {ElapsedTime} ms",
                    __methodName,
                    __result,
                    __stopwatch.ElapsedMilliseconds);
                return __result;
            }
            catch (Exception __e)
            {
                _logger.Warning(
                    "{MethodName} throws {@Exception}",
                    __methodName,
                    __e);
                throw;
            }
        }

        public ISeekableDataStream CreateSeekableDataStream([Localizable(false)] string filePath,bool isReadOnly)
        {
            const string __methodName =
"Galmeria.DataStream.Implementation.ConcurrentBinaryDataStreamFactory.CreateSeekableDataStream";
            var __sb = new StringBuilder();
            __sb.Append($"string filePath = {filePath} ");
            __sb.Append($"bool isReadOnly = {isReadOnly} ");
            _logger.Debug(
                "{MethodName} is called {Arguments}",
                __methodName,
                __sb
                    .ToString()); var __stopwatch = Stopwatch.StartNew();
            try
            {
                // Seekable streams are created through the field cast to
                // IConcurrentSeekableBinaryDataStreamFactory.
                var __result = __item1.CreateSeekableDataStream(
                    filePath,
                    isReadOnly);
                __stopwatch.Stop();
                _logger.Debug(
                    "{MethodName} returns {ReturnValue} for {ElapsedTime} ms",
                    __methodName,
                    __result,
                    __stopwatch.ElapsedMilliseconds);
                return __result;
            }
            catch (Exception __e)
            {
                _logger.Warning(
                    "{MethodName} throws {@Exception}",
                    __methodName,
                    __e);
                throw;
            }
        }

        public ISeekableByMarkersDataStream CreateSeekableByMarkersDataStream([Localizable(false)] string filePath,bool isReadOnly)
        {
            const string __methodName =
"Galmeria.DataStream.Implementation.ConcurrentBinaryDataStreamFactory.CreateSeekableByMarkersDataStream";
            var __sb = new StringBuilder();
            __sb.Append($"string filePath = {filePath} ");
            __sb.Append($"bool isReadOnly = {isReadOnly} ");
            _logger.Debug(
                "{MethodName} is called {Arguments}",
                __methodName,
                __sb
                    .ToString()); var __stopwatch = Stopwatch.StartNew();
            try
            {
                // Marker-seekable streams go through the third cast of the same object.
                var __result = __item2.CreateSeekableByMarkersDataStream(
                    filePath,
                    isReadOnly);
                __stopwatch.Stop();
                _logger.Debug(
                    "{MethodName} returns {ReturnValue} for {ElapsedTime} ms",
                    __methodName,
                    __result,
                    __stopwatch.ElapsedMilliseconds);
                return __result;
            }
            catch (Exception __e)
            {
                _logger.Warning(
                    "{MethodName} throws {@Exception}",
                    __methodName,
                    __e);
                throw;
            }
        }
    }
}
