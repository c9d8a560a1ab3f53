/*
 * Logs calls to a property-description provider that it wraps. GetDescription logs the family
 * description and the reflected property, then forwards both unchanged to the wrapped provider
 * under a stopwatch. It logs the returned description together with the elapsed milliseconds. A
 * thrown exception is logged as a warning and rethrown unchanged.
 */
using System;
using System.Diagnostics;
using System.Reflection;
using System.Text;
using Galmeria.Interceptors;
using Galmeria.ModelsRepository.Families;
using Galmeria.ModelsRepository.PredefinedFamilies;
using Guard;
using Galmeria.Common.Logging;

namespace Galmeria.ModelsRepository.Implementation.FamilyFacades
{
    [DebuggerStepThrough]
    [InterceptorProxyClass]
    sealed class CallLoggerForPredefinedFamilyPropertyDescriptionProvider : IPredefinedFamilyPropertyDescriptionProvider
    {
        private readonly IPredefinedFamilyPropertyDescriptionProvider __item0;
        private readonly ILogger _logger;

        internal CallLoggerForPredefinedFamilyPropertyDescriptionProvider(IPredefinedFamilyPropertyDescriptionProvider __value, ILogger logger)
        {
            ThrowIf.Argument.IsNull(__value, nameof(__value));
            ThrowIf.Argument.IsNull(logger, nameof(logger));
            _logger = logger;
            __item0 = __value;
        }

        public IPredefinedFamilyPropertyDescription GetDescription(IFamilyDescription familyDescription, PropertyInfo property)
        {
            // Every segment comes from nameof, so renaming the namespaces, the provider class or
            // the method breaks compilation here instead of leaving a stale name in the logs.
            const string methodName = $"{nameof(Galmeria)}.{nameof(ModelsRepository)}.{nameof(Implementation)}.{nameof(FamilyFacades)}.{nameof(PredefinedFamilyPropertyDescriptionProvider)}.{nameof(GetDescription)}";

            var parameterValues = new StringBuilder();
            parameterValues.Append($"Galmeria.ModelsRepository.Families.IFamilyDescription familyDescription = {familyDescription} ");
            // PropertyInfo's ToString renders the property's type and name, and that text is what
            // appears in the Arguments value.
            parameterValues.Append($"System.Reflection.PropertyInfo property = {property} ");

            _logger.Debug("{MethodName} is called {Arguments}", methodName, parameterValues.ToString());

            var stopwatch = Stopwatch.StartNew();
            try
            {
                var result = __item0.GetDescription(familyDescription, property);
                stopwatch.Stop();
                
                _logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", methodName, result, stopwatch.ElapsedMilliseconds);

                return result;
            }
            catch (Exception exception)
            {
                _logger.Warning("{MethodName} throws {@Exception}", methodName, exception);
                // A bare throw keeps the original stack trace, so callers get the same exception
                // they would get without this proxy.
                throw;
            }
        }
    }
}
