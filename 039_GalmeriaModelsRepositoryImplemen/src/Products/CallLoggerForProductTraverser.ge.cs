/*
 * Wraps another IProductTraverser and forwards each traversal overload to it with the same
 * arguments, adding logging around the call. Every method follows the same sequence. It writes a
 * Debug entry naming the method and its arguments, then times the inner call with a Stopwatch. On
 * success it logs the elapsed milliseconds, plus the result for overloads that return one. On
 * failure it logs the exception at Warning and rethrows it. The wrapper keeps no state besides the
 * inner traverser and the logger, so it adds no behaviour of its own to the traversal.
 */
using Galmeria.Common.Logging;
using System;
using System.Diagnostics;
using System.Text;

namespace Galmeria.ModelsRepository.Implementation.Products
{
    /// <summary>
    /// DebuggerStepThrough makes the debugger step over this wrapper, so stepping into a traversal
    /// call lands in the inner traverser.
    /// </summary>
    [global::System.Diagnostics.DebuggerStepThrough, global::Galmeria.Interceptors.InterceptorProxyClass]
    public sealed class CallLoggerForProductTraverser : global::Galmeria.ModelsRepository.Products.IProductTraverser
    {
        /// <summary>
        /// The traverser every call is delegated to; results and exceptions come from it unchanged.
        /// </summary>
        private readonly global::Galmeria.ModelsRepository.Products.IProductTraverser __item0;

        private readonly global::Galmeria.Common.Logging.ILogger _logger;

        /// <summary>
        /// Both dependencies are checked for null, so the methods below never need to test them.
        /// </summary>
        internal CallLoggerForProductTraverser(
            global::Galmeria.ModelsRepository.Products.IProductTraverser __value,
            global::Galmeria.Common.Logging.ILogger logger)
        {
            Guard.ThrowIf.Argument.IsNull(__value, nameof(__value));
            Guard.ThrowIf.Argument.IsNull(logger, nameof(logger));
            _logger = logger;
            __item0 = __value;
        }

        public void PreorderTraversal(global::Galmeria.ModelsRepository.Products.IReadOnlyProductInstanceComposition productInstanceComposition, global::Galmeria.ModelsRepository.Products.PreOrderTraverseFlowController traverseFlowController, global::Galmeria.ModelsRepository.Products.CycleHandler cycleHandler)
        {
            // The logged name is the wrapped ProductTraverser's method, not this class's, so log
            // searches find calls under the implementation's name.
            const string __methodName = "Galmeria.ModelsRepository.Implementation.Products.ProductTraverser.PreorderTraversal";
            // The argument text is built on every call, before the logger decides whether Debug is
            // written. Each argument's ToString therefore runs on each call.
            StringBuilder __argumentsBuilder = new StringBuilder();
            __argumentsBuilder.Append($"Galmeria.ModelsRepository.Products.IReadOnlyProductInstanceComposition productInstanceComposition = {productInstanceComposition} ");
            __argumentsBuilder.Append($"Galmeria.ModelsRepository.Products.PreOrderTraverseFlowController traverseFlowController = {traverseFlowController} ");
            __argumentsBuilder.Append($"Galmeria.ModelsRepository.Products.CycleHandler? cycleHandler = {cycleHandler} ");

            _logger.Debug("{MethodName} is called {Arguments}", __methodName, __argumentsBuilder.ToString());
            // The stopwatch starts only after the "is called" entry, so the measured time covers
            // just the inner traversal.
            Stopwatch __stopwatch = Stopwatch.StartNew();
            try
            {
                __item0.PreorderTraversal(productInstanceComposition, traverseFlowController, cycleHandler);
                // Stopped only on the success path; a failed call logs no elapsed time.
                __stopwatch.Stop();
                _logger.Debug("{MethodName} returns for {ElapsedTime} ms", __methodName, __stopwatch.ElapsedMilliseconds);
            }
            catch (Exception ex)
            {
                _logger.Warning("{MethodName} throws {@Exception}", __methodName, ex);
                // A bare throw rethrows the same exception with its original stack trace, so
                // callers see exactly what the inner traverser threw.
                throw;
            }
        }

        /// <summary>
        /// Overload that threads extra data of type TAdditionalData through the preorder walk,
        /// starting from initialAdditionalData. Logging and forwarding follow the same sequence as
        /// the plain overload.
        /// </summary>
        public void PreorderTraversal<TAdditionalData>(global::Galmeria.ModelsRepository.Products.IReadOnlyProductInstanceComposition productInstanceComposition, TAdditionalData initialAdditionalData, global::Galmeria.ModelsRepository.Products.PreOrderTraverseFlowController<TAdditionalData> traverseFlowController, global::Galmeria.ModelsRepository.Products.CycleHandler cycleHandler)
        {
            const string __methodName = "Galmeria.ModelsRepository.Implementation.Products.ProductTraverser.PreorderTraversal";
            StringBuilder __argumentsBuilder = new StringBuilder();
            __argumentsBuilder.Append($"Galmeria.ModelsRepository.Products.IReadOnlyProductInstanceComposition productInstanceComposition = {productInstanceComposition} ");
            // Unlike the literal type names on the other lines, typeof(TAdditionalData) prints the
            // closed type at run time. With TAdditionalData = int and value 5 it appends
            // "System.Int32 initialAdditionalData = 5".
            __argumentsBuilder.Append($"{typeof(TAdditionalData)} initialAdditionalData = {initialAdditionalData} ");
            // The "<TAdditionalData>" here is literal text in the string, not the substituted
            // type.
            __argumentsBuilder.Append($"Galmeria.ModelsRepository.Products.PreOrderTraverseFlowController<TAdditionalData> traverseFlowController = {traverseFlowController} ");
            __argumentsBuilder.Append($"Galmeria.ModelsRepository.Products.CycleHandler? cycleHandler = {cycleHandler} ");

            _logger.Debug("{MethodName} is called {Arguments}", __methodName, __argumentsBuilder.ToString());
            Stopwatch __stopwatch = Stopwatch.StartNew();
            try
            {
                __item0.PreorderTraversal(productInstanceComposition, initialAdditionalData, traverseFlowController, cycleHandler);
                __stopwatch.Stop();
                _logger.Debug("{MethodName} returns for {ElapsedTime} ms", __methodName, __stopwatch.ElapsedMilliseconds);
            }
            catch (Exception ex)
            {
                _logger.Warning("{MethodName} throws {@Exception}", __methodName, ex);
                throw;
            }
        }

        /// <summary>
        /// Postorder overload over a composition that yields a TraversalResult&lt;T&gt;. It returns
        /// the inner traverser's result as is, after logging it.
        /// </summary>
        public global::Galmeria.ModelsRepository.Products.TraversalResult<T> PostorderTraversal<T>(global::Galmeria.ModelsRepository.Products.IReadOnlyProductInstanceComposition productInstanceComposition, global::Galmeria.ModelsRepository.Products.PostOrderTraverseFlowController<T> traverseFlowController, global::Galmeria.ModelsRepository.Products.CompositionDataBuilder<T> dataBuilder, global::Galmeria.ModelsRepository.Products.CycleHandler cycleHandler)
        {
            const string __methodName = "Galmeria.ModelsRepository.Implementation.Products.ProductTraverser.PostorderTraversal";
            StringBuilder __argumentsBuilder = new StringBuilder();
            __argumentsBuilder.Append($"Galmeria.ModelsRepository.Products.IReadOnlyProductInstanceComposition productInstanceComposition = {productInstanceComposition} ");
            __argumentsBuilder.Append($"Galmeria.ModelsRepository.Products.PostOrderTraverseFlowController<T> traverseFlowController = {traverseFlowController} ");
            __argumentsBuilder.Append($"Galmeria.ModelsRepository.Products.CompositionDataBuilder<T> dataBuilder = {dataBuilder} ");
            __argumentsBuilder.Append($"Galmeria.ModelsRepository.Products.CycleHandler? cycleHandler = {cycleHandler} ");

            _logger.Debug("{MethodName} is called {Arguments}", __methodName, __argumentsBuilder.ToString());
            Stopwatch __stopwatch = Stopwatch.StartNew();
            try
            {
                global::Galmeria.ModelsRepository.Products.TraversalResult<T> __result = __item0.PostorderTraversal(productInstanceComposition, traverseFlowController, dataBuilder, cycleHandler);
                __stopwatch.Stop();
                // The result goes into the ReturnValue placeholder, so its text form appears in
                // the log along with the timing.
                _logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", __methodName, __result, __stopwatch.ElapsedMilliseconds);
                return __result;
            }
            catch (Exception ex)
            {
                _logger.Warning("{MethodName} throws {@Exception}", __methodName, ex);
                throw;
            }
        }

        /// <summary>
        /// Same as the overload above but starts from a single product instance and takes a
        /// ProductInstanceDataBuilder&lt;T&gt; instead of a CompositionDataBuilder&lt;T&gt;.
        /// </summary>
        public global::Galmeria.ModelsRepository.Products.TraversalResult<T> PostorderTraversal<T>(global::Galmeria.ModelsRepository.Products.IReadOnlyProductInstance productInstance, global::Galmeria.ModelsRepository.Products.PostOrderTraverseFlowController<T> traverseFlowController, global::Galmeria.ModelsRepository.Products.ProductInstanceDataBuilder<T> dataBuilder, global::Galmeria.ModelsRepository.Products.CycleHandler cycleHandler)
        {
            const string __methodName = "Galmeria.ModelsRepository.Implementation.Products.ProductTraverser.PostorderTraversal";
            StringBuilder __argumentsBuilder = new StringBuilder();
            __argumentsBuilder.Append($"Galmeria.ModelsRepository.Products.IReadOnlyProductInstance productInstance = {productInstance} ");
            __argumentsBuilder.Append($"Galmeria.ModelsRepository.Products.PostOrderTraverseFlowController<T> traverseFlowController = {traverseFlowController} ");
            __argumentsBuilder.Append($"Galmeria.ModelsRepository.Products.ProductInstanceDataBuilder<T> dataBuilder = {dataBuilder} ");
            __argumentsBuilder.Append($"Galmeria.ModelsRepository.Products.CycleHandler? cycleHandler = {cycleHandler} ");

            _logger.Debug("{MethodName} is called {Arguments}", __methodName, __argumentsBuilder.ToString());
            Stopwatch __stopwatch = Stopwatch.StartNew();
            try
            {
                global::Galmeria.ModelsRepository.Products.TraversalResult<T> __result = __item0.PostorderTraversal(productInstance, traverseFlowController, dataBuilder, cycleHandler);
                __stopwatch.Stop();
                _logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", __methodName, __result, __stopwatch.ElapsedMilliseconds);
                return __result;
            }
            catch (Exception ex)
            {
                _logger.Warning("{MethodName} throws {@Exception}", __methodName, ex);
                throw;
            }
        }

        /// <summary>
        /// Two-parameter postorder overload over a composition, where the controller and builder
        /// also carry TAdditionalData. The result type is TraversalResult&lt;TData&gt;.
        /// </summary>
        public global::Galmeria.ModelsRepository.Products.TraversalResult<TData> PostorderTraversal<TAdditionalData, TData>(global::Galmeria.ModelsRepository.Products.IReadOnlyProductInstanceComposition productInstanceComposition, global::Galmeria.ModelsRepository.Products.PostOrderTraverseFlowController<TAdditionalData, TData> traverseFlowController, global::Galmeria.ModelsRepository.Products.CompositionDataBuilder<TAdditionalData, TData> dataBuilder, global::Galmeria.ModelsRepository.Products.CycleHandler cycleHandler)
        {
            const string __methodName = "Galmeria.ModelsRepository.Implementation.Products.ProductTraverser.PostorderTraversal";
            StringBuilder __argumentsBuilder = new StringBuilder();
            __argumentsBuilder.Append($"Galmeria.ModelsRepository.Products.IReadOnlyProductInstanceComposition productInstanceComposition = {productInstanceComposition} ");
            __argumentsBuilder.Append($"Galmeria.ModelsRepository.Products.PostOrderTraverseFlowController<TAdditionalData, TData> traverseFlowController = {traverseFlowController} ");
            __argumentsBuilder.Append($"Galmeria.ModelsRepository.Products.CompositionDataBuilder<TAdditionalData, TData> dataBuilder = {dataBuilder} ");
            __argumentsBuilder.Append($"Galmeria.ModelsRepository.Products.CycleHandler? cycleHandler = {cycleHandler} ");

            _logger.Debug("{MethodName} is called {Arguments}", __methodName, __argumentsBuilder.ToString());
            Stopwatch __stopwatch = Stopwatch.StartNew();
            try
            {
                // Overload resolution on the inner traverser picks the composition variant because
                // productInstanceComposition keeps its static type.
                global::Galmeria.ModelsRepository.Products.TraversalResult<TData> __result = __item0.PostorderTraversal(productInstanceComposition, traverseFlowController, dataBuilder, cycleHandler);
                __stopwatch.Stop();
                _logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", __methodName, __result, __stopwatch.ElapsedMilliseconds);
                return __result;
            }
            catch (Exception ex)
            {
                _logger.Warning("{MethodName} throws {@Exception}", __methodName, ex);
                throw;
            }
        }

        /// <summary>
        /// Single-instance counterpart of the previous overload, using
        /// ProductInstanceDataBuilder&lt;TAdditionalData, TData&gt;.
        /// </summary>
        public global::Galmeria.ModelsRepository.Products.TraversalResult<TData> PostorderTraversal<TAdditionalData, TData>(global::Galmeria.ModelsRepository.Products.IReadOnlyProductInstance productInstance, global::Galmeria.ModelsRepository.Products.PostOrderTraverseFlowController<TAdditionalData, TData> traverseFlowController, global::Galmeria.ModelsRepository.Products.ProductInstanceDataBuilder<TAdditionalData, TData> dataBuilder, global::Galmeria.ModelsRepository.Products.CycleHandler cycleHandler)
        {
            const string __methodName = "Galmeria.ModelsRepository.Implementation.Products.ProductTraverser.PostorderTraversal";
            StringBuilder __argumentsBuilder = new StringBuilder();
            __argumentsBuilder.Append($"Galmeria.ModelsRepository.Products.IReadOnlyProductInstance productInstance = {productInstance} ");
            __argumentsBuilder.Append($"Galmeria.ModelsRepository.Products.PostOrderTraverseFlowController<TAdditionalData, TData> traverseFlowController = {traverseFlowController} ");
            __argumentsBuilder.Append($"Galmeria.ModelsRepository.Products.ProductInstanceDataBuilder<TAdditionalData, TData> dataBuilder = {dataBuilder} ");
            __argumentsBuilder.Append($"Galmeria.ModelsRepository.Products.CycleHandler? cycleHandler = {cycleHandler} ");

            _logger.Debug("{MethodName} is called {Arguments}", __methodName, __argumentsBuilder.ToString());
            Stopwatch __stopwatch = Stopwatch.StartNew();
            try
            {
                global::Galmeria.ModelsRepository.Products.TraversalResult<TData> __result = __item0.PostorderTraversal(productInstance, traverseFlowController, dataBuilder, cycleHandler);
                __stopwatch.Stop();
                // Logged only after a successful return; a throwing inner call skips this line and
                // goes to the Warning entry.
                _logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", __methodName, __result, __stopwatch.ElapsedMilliseconds);
                return __result;
            }
            catch (Exception ex)
            {
                _logger.Warning("{MethodName} throws {@Exception}", __methodName, ex);
                throw;
            }
        }
    }
}
