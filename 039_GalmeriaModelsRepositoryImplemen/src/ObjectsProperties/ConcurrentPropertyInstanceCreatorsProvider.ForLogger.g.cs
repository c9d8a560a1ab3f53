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
    internal sealed class CallLoggerForConcurrentPropertyInstanceCreatorsProvider
        : global::Galmeria.ModelsRepository.ObjectsProperties.IConcurrentPropertyInstanceCreatorsProvider
    {
        private readonly global::Galmeria.ModelsRepository.ObjectsProperties.IConcurrentPropertyInstanceCreatorsProvider __item0;

        private readonly global::Galmeria.Common.Logging.ILogger _logger;

        internal CallLoggerForConcurrentPropertyInstanceCreatorsProvider(global::Galmeria.ModelsRepository.ObjectsProperties.IConcurrentPropertyInstanceCreatorsProvider __value, global::Galmeria.Common.Logging.ILogger logger)
        {
            global::Guard.ThrowIf.Argument.IsNull(__value, nameof(__value));
            global::Guard.ThrowIf.Argument.IsNull(logger, nameof(logger));
            _logger = logger;

            __item0 = __value;
        }

        public global::Galmeria.Collections.WriteProtected.Constant.Dictionary.ConstantDictionary<global::System.Type, global::Galmeria.ModelsRepository.ObjectsProperties.IPropertyInstanceCreator> PropertyInstanceCreators
        {
            get 
            {
                const string __methodName = "Galmeria.ModelsRepository.Implementation.ObjectsProperties.ConcurrentPropertyInstanceCreatorsProvider.get_PropertyInstanceCreators";
                var __sb = new global::System.Text.StringBuilder();
                _logger.Debug("{MethodName} is called {Arguments}", __methodName, __sb.ToString());
                var __sw = global::System.Diagnostics.Stopwatch.StartNew();
                try {
                    var __returnValue = __item0.PropertyInstanceCreators;
                    __sw.Stop();
                    _logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", __methodName, __returnValue, __sw.ElapsedMilliseconds);
                    return __returnValue;
                }
                catch (global::System.Exception __exception){
                    _logger.Warning("{MethodName} throws {@Exception}", __methodName, __exception);
                    throw;
                }
            }
        }
    }
}
