namespace Galmeria.ModelsRepository.Implementation.ObjectsProperties {

    using global::System;
    using global::System.Collections.Generic;
    using global::System.Diagnostics;
    using global::System.Text;
    using global::Prisarix.Common;
    using global::Galmeria.Extensions;
    using global::Galmeria.Common.Logging;
    using global::Galmeria.ModelsRepository.DataProvider;
    using global::Galmeria.ModelsRepository.ObjectsProperties;
    using global::Galmeria.ModelsRepository.ObjectsProperties.Evaluation;
    using global::Galmeria.ModelsRepository.ObjectsProperties.Facades;
    using global::Galmeria.Collaboration;
    using global::Galmeria.EventBroker;
    using global::Galmeria.ModelsRepository.MetaModel;
    using global::Microsoft.Extensions.ObjectPool;
    using global::Galmeria.VirtualFilesSystem;
    using global::Galmeria.PropertiesChangesCache;
    using global::Galmeria.ModelsRepository.BasicData;
    using global::Galmeria.ModelsRepository.Cache.EstablishedFamilies;
    using global::Galmeria.ModelsRepository.Families;
    using global::Galmeria.ResourceHelpers;
    using global::Galmeria.Container;
    using global::Galmeria.ModelsRepository.PredefinedFamilies;
    using global::Galmeria.GraphicSymbol;
    using global::Galmeria.ModelsRepository.DataProvider.External;
    using global::Galmeria.DataStream;
    using global::Galmeria.Common.StringFormatUtils;
    using global::Galmeria.ModelsRepository.Families.External;
    using global::Galmeria.ExpressionEvaluator.Extension;
    using global::Microsoft.Extensions.Logging;
    using global::Galmeria.Collections.Enumerators;
    using global::MessagePack;
    using global::Galmeria.ModelsRepository.DataProvider.EvaluableFields;
    using global::Galmeria.ModelsRepository.Service;
    using global::Galmeria.Interceptors;
    using global::System.Collections.Concurrent;
    using global::Galmeria.Collections.WriteProtected.Concurrent;
    using global::System.Linq;
    using global::Galmeria.ModelsRepository.ObjectsProperties.EstablishedFamilies;
    using global::System.Text.Json;
    using global::System.Text.Json.Serialization;
    using global::Galmeria.ModelsRepository.RevitBimModel;
    using global::Galmeria.CommonValueObjects;
    using global::Galmeria.ModelsRepository.RevitBimModel.NetworkSystems;
    using global::Galmeria.ModelsRepository.TextureMaterial;
    using global::Galmeria.VirtualFilesSystem.DiskFilesAccess;
    using global::Galmeria.Functional;
    using global::System.Runtime.CompilerServices;
    using global::System.Diagnostics.CodeAnalysis;

    [global::System.Diagnostics.DebuggerStepThroughAttribute]
    [global::Galmeria.Interceptors.InterceptorProxyClass]
    internal sealed class CallLoggerForConcurrentCustomPropertyInstanceValueSetterProvider
        : global::Galmeria.ModelsRepository.ObjectsProperties.IConcurrentCustomPropertyInstanceValueSetterProvider
    {
        private readonly global::Galmeria.ModelsRepository.ObjectsProperties.IConcurrentCustomPropertyInstanceValueSetterProvider __item0;

        private readonly global::Galmeria.Common.Logging.ILogger _logger;

        internal CallLoggerForConcurrentCustomPropertyInstanceValueSetterProvider(global::Galmeria.ModelsRepository.ObjectsProperties.IConcurrentCustomPropertyInstanceValueSetterProvider __value, global::Galmeria.Common.Logging.ILogger logger)
        {
            global::Guard.ThrowIf.Argument.IsNull(__value, nameof(__value));
            global::Guard.ThrowIf.Argument.IsNull(logger, nameof(logger));
            _logger = logger;

            __item0 = __value;
        }

        public bool TryGetCustomValueSetter(
            global::Galmeria.ModelsRepository.DataProvider.InstanceFieldId fieldId,
            [global::System.Diagnostics.CodeAnalysis.MaybeNullWhen(false)] out global::Galmeria.ModelsRepository.ObjectsProperties.ICustomPropertyInstanceValueSetter instanceValueSetter)
        {
            const string __methodName = "Galmeria.ModelsRepository.Implementation.ObjectsProperties.ConcurrentCustomPropertyInstanceValueSetterProvider.TryGetCustomValueSetter";
            var __sb = new global::System.Text.StringBuilder();
            __sb.Append($"Galmeria.ModelsRepository.DataProvider.InstanceFieldId fieldId = {fieldId} ");
            _logger.Debug("{MethodName} is called {Arguments}", __methodName, __sb.ToString());
            var __sw = global::System.Diagnostics.Stopwatch.StartNew();
            try {
                var __returnValue = __item0.TryGetCustomValueSetter(fieldId,
                    out instanceValueSetter);
                __sw.Stop();
                _logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", __methodName,
                    __returnValue, __sw.ElapsedMilliseconds);
                return __returnValue;
            }
            catch (global::System.Exception __exception) {
                _logger.Warning("{MethodName} throws {@Exception}", __methodName, __exception);
                throw;
            }
        }

        public void SetCustomValueSetter(
            global::Galmeria.ModelsRepository.DataProvider.InstanceFieldId fieldId,
            global::Galmeria.ModelsRepository.ObjectsProperties.ICustomPropertyInstanceValueSetter valueSetter)
        {
            const string __methodName = "Galmeria.ModelsRepository.Implementation.ObjectsProperties.ConcurrentCustomPropertyInstanceValueSetterProvider.SetCustomValueSetter";
            var __sb = new global::System.Text.StringBuilder();
            __sb.Append($"Galmeria.ModelsRepository.DataProvider.InstanceFieldId fieldId = {fieldId} ");
            __sb.Append($"Galmeria.ModelsRepository.ObjectsProperties.ICustomPropertyInstanceValueSetter valueSetter = {valueSetter} ");
            _logger.Debug("{MethodName} is called {Arguments}", __methodName, __sb.ToString());
            var __sw = global::System.Diagnostics.Stopwatch.StartNew();
            try {
                __item0.SetCustomValueSetter(fieldId, 
                    valueSetter);
                __sw.Stop();
                _logger.Debug("{MethodName} returns for {ElapsedTime} ms", __methodName, __sw.ElapsedMilliseconds);
            }
            catch (global::System.Exception __exception) {
                _logger.Warning("{MethodName} throws {@Exception}", __methodName, __exception);
                throw;
            }
        }
    }
}
