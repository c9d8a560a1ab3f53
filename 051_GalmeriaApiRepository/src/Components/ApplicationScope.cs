using Galmeria.ModelsRepository;
using Galmeria.ModelsRepository.Implementation;
using Galmeria.Collections.WriteProtected.Constant.List;
using BasicData = Galmeria.ModelsRepository.BasicData;
using DataProvider = Galmeria.ModelsRepository.DataProvider;
using DataProviderAccess = Galmeria.ModelsRepository.DataProviderAccess;
using Implementation = Galmeria.ModelsRepository.Implementation;
using Logging = Galmeria.Common.Logging;
using Objects = Galmeria.ModelsRepository.Objects;
using PredefinedFamilies = Galmeria.ModelsRepository.PredefinedFamilies;
using Services = Galmeria.ModelsRepository.Services;
using Utils = Galmeria.ModelsRepository.Utils;

namespace Galmeria.Api.Repository.Components;

/// <summary>
/// Application-wide container that wires the repository services. Its one instance is exposed
/// through Instance, and every registration below captures this scope.
/// </summary>
internal sealed class ApplicationScope : ComponentsScope
{
    private ApplicationScope()
        : base(null)
    {
        // This must be assigned first. Many factory lambdas and GetTypeDefinitions read
        // TypesProvider, so moving this line below a registration that runs its factory at once
        // would hit a null provider.
        this.TypesProvider = new GalmeriaTypesProvider(this);
        this.Register<Container.ILifetime>(() => new EmptyLifetime());
        this.Register<Logging.ILogger>(() => new EmptyLogger());
        this.Register<Container.IFactory<DataProviderAccess.IRepositoryDataProvider, Implementation.Events.IModelChangesProcessor>>(() => new FactoryModelChangesProcessor());
        this.Register<Implementation.FamilyFacades.IConcurrentPredefinedTransientFamilyIdProvider>(() => new Implementation.Initialization.ConcurrentPredefinedTransientFamilyIdProvider());
        this.Register<ResourceHelpers.IConcurrentResourceManagerProvider>(() => new ResourceHelpers.ConcurrentResourceManagerProvider());
        this.Register<IConcurrentGuidCreator>(() => new ConcurrentGuidCreator());
        this.Register<DataStream.Implementation.IStreamOpener>(() => new DataStream.Implementation.FileStreamOpener());
        this.Register<CollaborationClient.IConcurrentHttpClientProvider>(() => new CollaborationClient.Implementation.ConcurrentHttpClientProvider());
        this.Register<Implementation.IFamilyHelper>(() => new Objects.Implementation.Families.FamilyHelper());
        this.Register<Objects.IConcurrentModelObjectCreator>(() => new Objects.Implementation.ConcurrentModelObjectCreator());
        this.Register<ExpressionEvaluator.IConcurrentDependencyRemover>(() => new ExpressionEvaluator.Implementation.ConcurrentDependencyRemover());
        this.Register<Services.IConcurrentFamilyFacadeFieldIdProvider>(() => new Implementation.Services.ConcurrentFamilyFacadeFieldIdProvider());
        this.Register<ModelsRepository.Utils.IConcurrentFormulaValueConverter>(() => new ModelsRepository.Utils.ConcurrentFormulaValueConverter());
        this.Register<ExpressionEvaluator.Implementation.IConcurrentCompiledExpressionsCache>(() => new ExpressionEvaluator.Implementation.ConcurrentCompiledExpressionsCache());
        this.Register<ExpressionEvaluator.Implementation.IConcurrentPropertyNameProvider>(() => new ExpressionEvaluator.Implementation.ConcurrentPropertyNameProvider());
        // The Resolve calls sit inside the lambda, so they run only when this factory is invoked,
        // not at registration. That is why registrations further down can supply these
        // dependencies.
        this.Register<Implementation.IConcurrentConnectionDataAccessProvider>(() => new Implementation.ConcurrentConnectionDataAccessProvider(this.Resolve<Implementation.ObjectsFactory.IObjectFactory>(), this.Resolve<Implementation.ObjectsProperties.IPropertyInstanceFactory>(), this.Resolve<Implementation.FamilyFacades.IConcurrentFamilyFacadesCreator>(), this.Resolve<PredefinedFamilies.IConcurrentFamilyFacadeSchema>(), this.Resolve<Implementation.FamilyFacades.IConcurrentPropertyInstanceByAccessorProviderFactory>(), this.Resolve<Implementation.IFamilyHelper>()));
        this.Register<DataStream.Implementation.IConcurrentTypeFullNamesCache>(() => new DataStream.Implementation.ConcurrentTypeFullNamesCache(this.Resolve<DataProvider.IConcurrentTypeDefinitionSchema>()));
        // The lifetime factory, stream factory, schemas, HTTP client provider and GUID creator all
        // come from registrations in this scope. Each one must stay registered, or resolving the
        // creator fails.
        this.Register<IConcurrentRepositoryDataProviderCreator>(() => new ConcurrentRepositoryDataProviderCreator(this.Resolve<Container.IIsolatedLifetimeFactory<Core.Container.ProjectScope.IDataProviderLifetimeTag, DataProviderAccess.IRepositoryDataProvider>>(), this.Resolve<DataStream.IConcurrentBinaryDataStreamFactory>(), this.Resolve<DataProvider.IConcurrentRepositoryDataSchema>(), this.Resolve<DataProvider.IConcurrentTypeDefinitionSchema>(), this.Resolve<CollaborationClient.IConcurrentHttpClientProvider>(), this.Resolve<IConcurrentGuidCreator>()));
        // This takes the initializer list registered below. Adding a common-data initializer means
        // adding it to that list, not registering it on its own.
        this.Register<Implementation.IConcurrentTemporaryRepositoryWithCommonDataProvider>(() => new Implementation.ConcurrentTemporaryRepositoryWithCommonDataProvider(this.Resolve<Container.ILifetime>(), this.Resolve<IConcurrentRepositoryDataProviderCreator>(), this.Resolve<Implementation.IConcurrentConnectionDataAccessProvider>(), this.Resolve<IReadOnlyList<Implementation.IRepositoryCommonDataInitializer>>()));
        this.Register<PredefinedFamilies.IConcurrentFamilyFacadeSchema>(() => new Implementation.FamilyFacades.ConcurrentFamilyFacadeSchema(this.Resolve<PredefinedFamilies.IConcurrentFamilyFacadeDescriptionProvider>(), this.Resolve<Implementation.FamilyFacades.IConcurrentPredefinedTransientFamilyIdProvider>()));
        this.Register<PredefinedFamilies.IConcurrentFamilyFacadeDescriptionProvider>(() => new Implementation.FamilyFacades.ConcurrentFamilyFacadeDescriptionProvider(this.Resolve<BasicData.IConcurrentFamilyFacadeTypesProvider>(), this.Resolve<ResourceHelpers.IConcurrentResourceManagerProvider>(), this.Resolve<Implementation.FamilyFacades.IConcurrentPredefinedFamilyInitializerAdapterProvider>(), this.Resolve<Implementation.FamilyFacades.IPredefinedFamilyPropertyDescriptionProvider>()));
        // The initializers are handed over in this list order: template-label objects first, then
        // predefined transient families. The second one resolves the same transient family id
        // provider and facade schema used elsewhere in this scope.
        this.Register<IReadOnlyList<Implementation.IRepositoryCommonDataInitializer>>(() => new List<Implementation.IRepositoryCommonDataInitializer>
        {
            new Implementation.FamilyFacades.FamiliesByTemplateLabelObjectsInitializer(),
            new Implementation.FamilyFacades.PredefinedTransientFamiliesRepositoryInitializer(this.Resolve<Implementation.FamilyFacades.IConcurrentPredefinedTransientFamilyIdProvider>(), this.Resolve<PredefinedFamilies.IConcurrentFamilyFacadeSchema>())
        });
        this.Register<Implementation.FamilyFacades.IPredefinedFamilyPropertyDescriptionProvider>(() => new Implementation.FamilyFacades.PredefinedFamilyPropertyDescriptionProvider(this.Resolve<DataProvider.IConcurrentTypeDefinitionSchema>(), this.Resolve<ResourceHelpers.IConcurrentResourceManagerProvider>()));
        // The initializer adapters are built from every type the types provider finds with
        // PredefinedFamilyInitializerAttribute. A new initializer only needs that attribute;
        // nothing is added here.
        this.Register<Implementation.FamilyFacades.IConcurrentPredefinedFamilyInitializerAdapterProvider>(() => new Implementation.Initialization.ConcurrentPredefinedFamilyInitializerAdapterProvider(this.TypesProvider.GetInstances<PredefinedFamilies.IPredefinedFamilyInitializer, PredefinedFamilies.PredefinedFamilyInitializerAttribute>().ToList()));
        this.Register<DataProvider.TypesConverters.Serialization.IConcurrentCustomTypeSerializerFactory>(() => new DataProvider.Serialization.Implementation.ConcurrentCustomTypeSerializerFactory());
        // The type definition schema joins the explicit definitions from GetTypeDefinitions with
        // attribute-discovered generators and aggregating generators. Many services resolve this
        // schema, so a failure here surfaces in all of them.
        this.Register<DataProvider.IConcurrentTypeDefinitionSchema>(() => new DataProvider.ConcurrentTypeDefinitionSchema(this.GetTypeDefinitions(), this.TypesProvider.GetInstances<DataProvider.ITypeDefinitionGenerator, DataProvider.TypeDefinitionGeneratorAttribute>(), this.TypesProvider.GetInstances<DataProvider.IAggregatingTypeDefinitionGenerator, DataProvider.AggregatingTypeDefinitionGeneratorAttribute>(), this.Resolve<DataProvider.TypesConverters.Serialization.IConcurrentCustomTypeSerializerFactory>()));
        this.Register<DataStream.Implementation.IConcurrentTypeModelFactory>(() => new DataStream.Implementation.ConcurrentTypeModelFactory());
        this.Register<DataStream.IConcurrentBinaryDataStreamFactory>(() => new DataStream.Implementation.ConcurrentBinaryDataStreamFactory(this.Resolve<DataProvider.IConcurrentTypeDefinitionSchema>(), this.Resolve<DataStream.Implementation.IStreamOpener>(), this.Resolve<DataStream.Implementation.IConcurrentTypeModelFactory>(), this.Resolve<DataStream.Implementation.IConcurrentTypeFullNamesCache>()));
        this.Register<DataProvider.IConcurrentRepositoryDataSchema>(() => new Implementation.DataSchema.ConcurrentDataTypeRepositorySchema(this.Resolve<Implementation.DataSchema.IConcurrentDataTypeProvider<Objects.DataTypeAttribute>>()));
        // The data types come from attribute discovery and are frozen into a constant list, so the
        // provider sees a fixed set taken at the moment the factory runs.
        this.Register<Implementation.DataSchema.IConcurrentDataTypeProvider<Objects.DataTypeAttribute>>(() => new Implementation.DataSchema.ConcurrentDataTypeProvider(this.TypesProvider.TypesWithAttribute<Objects.DataTypeAttribute>().ToConstantList()));
        // Predefined families and custom facades are found through two separate attributes and
        // passed as two separate constant lists.
        this.Register<BasicData.IConcurrentFamilyFacadeTypesProvider>(() => new Implementation.FamilyFacades.ConcurrentFamilyFacadeTypesProvider(this.TypesProvider.TypesWithAttribute<PredefinedFamilies.PredefinedFamilyAttribute>().ToConstantList(), this.TypesProvider.TypesWithAttribute<PredefinedFamilies.CustomFamilyFacadeAttribute>().ToConstantList()));
        this.Register<Implementation.ObjectsFactory.IObjectFactory>(() => new Implementation.ObjectsFactory.ObjectFactory(this.Resolve<Objects.IConcurrentModelObjectCreator>(), this.Resolve<DataProvider.IConcurrentRepositoryDataSchema>()));
        this.Register<Implementation.ObjectsProperties.IPropertyInstanceFactory>(() => new Implementation.ObjectsProperties.PropertyInstanceFactory(this.Resolve<Implementation.ObjectsProperties.IConcurrentPropertyInstanceCreatorsProvider>(), this.Resolve<Implementation.ObjectsProperties.IConcurrentPropertyInstanceValueProvider>(), this.Resolve<ExpressionEvaluator.IConcurrentDependencyRemover>()));
        this.Register<Implementation.FamilyFacades.IConcurrentFamilyFacadesCreator>(() => new Implementation.FamilyFacades.ConcurrentFamilyFacadesCreator(this.Resolve<Implementation.FamilyFacades.IConcurrentFamilyFacadeCreatorsProvider>()));
        this.Register<Implementation.FamilyFacades.IConcurrentPropertyInstanceByAccessorProviderFactory>(() => new Implementation.ObjectsProperties.ConcurrentPropertyInstanceByAccessorProviderFactory(this.Resolve<Services.IConcurrentFamilyFacadeFieldIdProvider>(), this.Resolve<Implementation.ObjectsProperties.IConcurrentPropertyInstanceSerializedAsDifferentTypeProvider>()));
        this.Register<Implementation.ObjectsProperties.IConcurrentPropertyInstanceCreatorsProvider>(() => new Implementation.ObjectsProperties.ConcurrentPropertyInstanceCreatorsProvider(this.Resolve<DataProvider.IConcurrentTypeDefinitionSchema>()));
        this.Register<Implementation.ObjectsProperties.IConcurrentPropertyInstanceValueProvider>(() => new Implementation.ObjectsProperties.ConcurrentPropertyInstanceValueProvider(this.Resolve<ExpressionEvaluator.IConcurrentExpressionEvaluator>(), this.Resolve<DataProvider.IConcurrentTypeDefinitionSchema>(), this.Resolve<ModelsRepository.Utils.IConcurrentFormulaValueConverter>()));
        this.Register<Implementation.FamilyFacades.IConcurrentFamilyFacadeCreatorsProvider>(() => new Implementation.FamilyFacades.ConcurrentFamilyFacadeCreatorsProvider(this.Resolve<PredefinedFamilies.IConcurrentFamilyFacadeDescriptionProvider>(), this.Resolve<Implementation.FamilyFacades.IConcurrentFamilyFacadeImplementationGenerator>()));
        this.Register<Implementation.ObjectsProperties.IConcurrentPropertyInstanceSerializedAsDifferentTypeProvider>(() => new Implementation.ObjectsProperties.ConcurrentPropertyInstanceSerializedAsDifferentTypeProvider(this.Resolve<PredefinedFamilies.IConcurrentSerializedAsDifferentTypeFamilyFacadePropertyConvertersSchema>()));
        // The evaluator's type builder and the evaluator both resolve the same property name
        // provider registration, so the names they produce come from one source.
        this.Register<ExpressionEvaluator.IConcurrentExpressionEvaluator>(() => new ExpressionEvaluator.Implementation.ConcurrentExpressionEvaluator(this.Resolve<ExpressionEvaluator.IConcurrentCustomFunctionsSchema>(), this.Resolve<ExpressionEvaluator.IValueTypeConvertersSchema>(), this.Resolve<ExpressionEvaluator.Implementation.IConcurrentTypeBuilder>(), this.Resolve<ExpressionEvaluator.Implementation.IConcurrentCompiledExpressionsCache>(), this.Resolve<ExpressionEvaluator.Implementation.IConcurrentPropertyNameProvider>()));
        this.Register<Implementation.FamilyFacades.IConcurrentFamilyFacadeImplementationGenerator>(() => new Implementation.FamilyFacades.ConcurrentFamilyFacadeImplementationGenerator(this.Resolve<PredefinedFamilies.IConcurrentSerializedAsDifferentTypeFamilyFacadePropertyConvertersSchema>()));
        this.Register<PredefinedFamilies.IConcurrentSerializedAsDifferentTypeFamilyFacadePropertyConvertersSchema>(() => new Implementation.FamilyFacades.ConcurrentSerializedAsDifferentTypeFamilyFacadePropertyConvertersSchema(this.Resolve<PredefinedFamilies.IConcurrentFamilyFacadeSchema>(), this.Resolve<Implementation.FamilyFacades.IConcurrentSerializedAsDifferentTypeFamilyFacadePropertyConvertersProvider>()));
        this.Register<ExpressionEvaluator.Implementation.IConcurrentTypeBuilder>(() => new ExpressionEvaluator.Implementation.ConcurrentTypeBuilder(this.Resolve<ExpressionEvaluator.Implementation.IConcurrentPropertyNameProvider>()));
        // Custom functions are gathered both as direct instances and from generators. Both need
        // the editable type definition provider registered below.
        this.Register<ExpressionEvaluator.IConcurrentCustomFunctionsSchema>(() => new ExpressionEvaluator.CommonFunctions.ConcurrentCustomFunctionsSchema(this.TypesProvider.GetInstances<ExpressionEvaluator.ICustomFunction, ExpressionEvaluator.CustomFunctionAttribute>().ToList(), this.TypesProvider.GetInstances<ExpressionEvaluator.CommonFunctions.Generators.ICustomFunctionGenerator, ExpressionEvaluator.CommonFunctions.Generators.CustomFunctionGeneratorAttribute>().ToList(), this.Resolve<DataProvider.IConcurrentEditableTypeDefinitionProvider>()));
        this.Register<ExpressionEvaluator.IValueTypeConvertersSchema>(() => new ExpressionEvaluator.CommonFunctions.ValueTypeConverters.ValueTypeConvertersSchema(this.TypesProvider.GetInstances<ExpressionEvaluator.IValueTypeConverter, ExpressionEvaluator.ValueTypeConverterAttribute>().ToList(), this.TypesProvider.GetInstances<ExpressionEvaluator.CommonFunctions.Generators.IValueTypeConverterGenerator, ExpressionEvaluator.CommonFunctions.Generators.ValueTypeConverterGeneratorAttribute>().ToList(), this.Resolve<DataProvider.IConcurrentEditableTypeDefinitionProvider>()));
        this.Register<DataProvider.IConcurrentEditableTypeDefinitionProvider>(() => new DataProvider.EmptyConcurrentEditableTypeDefinitionProvider());

        // The lifetime factory gets this scope, so data provider lifetimes it creates resolve from
        // the application registrations.
        this.Register<Container.IIsolatedLifetimeFactory<Core.Container.ProjectScope.IDataProviderLifetimeTag, DataProviderAccess.IRepositoryDataProvider>>(() => new FakeIsolatedLifetimeFactory(this));
        this.Register<Implementation.FamilyFacades.IConcurrentSerializedAsDifferentTypeFamilyFacadePropertyConvertersProvider>(() =>
            new Implementation.FamilyFacades.ConcurrentSerializedAsDifferentTypeFamilyFacadePropertyConvertersProvider(this.TypesProvider.GetInstances<PredefinedFamilies.ISerializedAsDifferentTypeFamilyFacadePropertyConverter, Implementation.FamilyFacades.SerializedAsDifferentTypeFamilyFacadePropertyConverterAttribute>()));

        // The same concrete stream factory class also serves the seekable and marker-seekable
        // interfaces. Each registration has its own lambda, so each one builds its own instance
        // whenever its factory runs.
        this.Register<DataStream.IConcurrentSeekableBinaryDataStreamFactory>(() => new DataStream.Implementation.ConcurrentBinaryDataStreamFactory(this.Resolve<DataProvider.IConcurrentTypeDefinitionSchema>(), this.Resolve<DataStream.Implementation.IStreamOpener>(), this.Resolve<DataStream.Implementation.IConcurrentTypeModelFactory>(), this.Resolve<DataStream.Implementation.IConcurrentTypeFullNamesCache>()));
        // This takes the same four dependencies as the two stream registrations above. Keep the
        // three in step if the constructor changes.
        this.Register<DataStream.IConcurrentSeekableByMarkersBinaryDataStreamFactory>(() => new DataStream.Implementation.ConcurrentBinaryDataStreamFactory(this.Resolve<DataProvider.IConcurrentTypeDefinitionSchema>(), this.Resolve<DataStream.Implementation.IStreamOpener>(), this.Resolve<DataStream.Implementation.IConcurrentTypeModelFactory>(), this.Resolve<DataStream.Implementation.IConcurrentTypeFullNamesCache>()));

        // Operation serializers are discovered by AtomicOperationSerializerAttribute and passed as
        // a list. A new atomic operation serializer only needs that attribute.
        this.Register<Collaboration.Serialization.IOperationsSerializer>(() => new Collaboration.Serialization.OperationsSerializer(this.TypesProvider.GetInstances<Collaboration.Serialization.IAtomicOperationSerializer, Collaboration.Serialization.OperationSerializers.AtomicOperationSerializerAttribute>().ToList()));

        // Comparators are collected through the types provider, while the generator list is always
        // empty here, so only the collected comparators take part.
        this.Register<ValueObjectsComparison.IConcurrentValueObjectsComparatorsProvider>(() =>
            new ValueObjectsComparison.ConcurrentValueObjectsComparatorsProvider(
                this.TypesProvider.GetInstances<ValueObjectsComparison.IValueObjectComparator>().ToList(), new List<ValueObjectsComparison.IValueObjectsComparatorsGenerator>(),
                this.Resolve<DataProvider.IConcurrentEditableTypeDefinitionProvider>()));

        // The repeater and the server cloning (Galmeria.Repeater, Galmeria.ServerUtils.Cloning) do not exist: this
        // region stays out of the build (README).
#if REPEATER
        #region Repeater

        // The comparer uses the same field id provider as the property instance accessor factory,
        // so products are matched on the same field ids.
        this.Register<Repeater.IProductInstanceComparer>(() => new Repeater.ProductInstanceComparer(this.Resolve<Services.IConcurrentFamilyFacadeFieldIdProvider>()));
        this.Register<ServerUtils.Cloning.ISpaceObjectCloneService>(() => new SpaceObjectCloneServiceMock());
        this.Register<Repeater.IRepeaterProvider>(() => new Repeater.RepeaterProvider(this.Resolve<ServerUtils.Cloning.ISpaceObjectCloneService>(), this.Resolve<Repeater.IProductInstanceComparer>()));
        this.Register<Repeater.GraphicCutting.IConcurrentMeshCuttingConfigurator>(() => new Repeater.GraphicCutting.ConcurrentMeshCuttingConfigurator());

        #endregion Repeater
#endif
    }

    /// <summary>
    /// Builds the explicit type definitions. The list holds one EnumTypeDefinition&lt;T&gt; for
    /// each type marked with DataEnumAttribute, followed by the attribute-discovered
    /// ITypeDefinition instances. With 2 enums and 3 marked definitions, it returns 5 entries, the
    /// enums first.
    /// </summary>
    private IEnumerable<DataProvider.ITypeDefinition> GetTypeDefinitions()
    {
        var typeDefinitions = new List<DataProvider.ITypeDefinition>();

        foreach (var item in this.TypesProvider.TypesWithAttribute<DataEnum.DataEnumAttribute>())
        {
            // This closes the open generic over each enum type and creates it through its
            // parameterless constructor. The "as" cast yields null if the result is not an
            // ITypeDefinition.
            var instance = Activator.CreateInstance(typeof(DataProvider.TypeDefinitions.EnumTypeDefinition<>).MakeGenericType(item)) as DataProvider.ITypeDefinition;
            // A null from the cast above stops startup here with an argument exception instead of
            // adding a null entry to the schema.
            Guard.ThrowIf.Argument.IsNull(instance, "instance");
            typeDefinitions.Add(instance);
        }

        // These definitions are appended after the enum definitions, so the enum entries always
        // come first in the result.
        typeDefinitions.AddRange(this.TypesProvider.GetInstances<DataProvider.ITypeDefinition, DataProvider.TypeDefinitionAttribute>());

        return typeDefinitions;
    }

    private GalmeriaTypesProvider TypesProvider { get; }

    /// <summary>
    /// The static initializer runs the constructor once, the first time the class is used. Any
    /// exception thrown during registration therefore surfaces as a type initialization failure on
    /// first access.
    /// </summary>
    public static ApplicationScope Instance { get; } = new ApplicationScope();
}
