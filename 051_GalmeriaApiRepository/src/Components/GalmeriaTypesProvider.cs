/*
 * Scans a fixed set of assemblies once and exposes their types for filtering and for building
 * instances. The constructor collects every type except interceptor proxy classes into Types. The
 * enumeration helpers filter that list by attribute or by assignability, and GetInstances turns
 * matching types into objects whose constructor arguments come from the application scope.
 */
using System;
using System.Reflection;
using Galmeria.Core.Container;
using Galmeria.CollaborationClient.Implementation;
using Galmeria.Collaboration.Serialization.OperationSerializers;
using Galmeria.ExpressionEvaluator.CommonFunctions;
using Galmeria.Interceptors;
using Galmeria.ModelsRepository.BasicData.Building;
using Galmeria.ModelsRepository.DataProvider.TypeDefinitions;
using Galmeria.ModelsRepository.FamilyInitializers;
using Galmeria.ModelsRepository.FamilyInitializers.Ventilation;
using Galmeria.ModelsRepository.Implementation.FamilyFacades.SerializedAsDifferentTypePropertyConverters;
using Galmeria.ModelsRepository.Objects.Implementation.Families;
using Galmeria.ModelsRepository.PredefinedFamilies;
using Galmeria.ModelsRepository.VentilationData;
using Galmeria.ObjectsClassification;
using Galmeria.ValueObjectsComparison;
using Galmeria.ViewDocuments.Implementation;
using Galmeria.Collections.WriteProtected.Constant.List;
using Galmeria.Extensions;

namespace Galmeria.Api.Repository.Components;

internal sealed class GalmeriaTypesProvider : IGalmeriaTypesProvider
{
    /// <summary>
    /// Several marker types may live in the same assembly; Distinct keeps each assembly once so its
    /// types are not collected twice.
    /// </summary>
    public ConstantList<System.Reflection.Assembly> Assemblies { get; } = new List<System.Reflection.Assembly>
    {
        typeof(CustomFamilyDescription).Assembly,               // Classification и DataProvider в Collaboration
        typeof(ProductSpaceDwgView).Assembly,                   // Assembly вида
        typeof(IBuilding).Assembly,                             // Базовые классы моделей
        typeof(IAirDistributorEquipment).Assembly,              // Зависимости от TotalControl
        typeof(AngleTypeDefinition).Assembly,                   // Совместимые классы моделей
        typeof(AbsFunction).Assembly,
        typeof(FamilyIdAsInstanceIdPropertyConverter).Assembly, // разные сборки в репозитории
        typeof(AxisInitializer).Assembly,
        typeof(LinearVentilationEquipmentInitializer).Assembly, // Зависимости от TotalControl
        typeof(ClearInstanceValueOperationSerializer).Assembly,
        typeof(Classification).Assembly,                        // Зависимости от TotalControl
        typeof(IConcurrentValueObjectsComparatorsProvider).Assembly
    }.Distinct().ToConstantList();

    private readonly ApplicationScope _applicationScope;

    public GalmeriaTypesProvider(ApplicationScope applicationScope)
    {
        Guard.ThrowIf.Argument.IsNull(applicationScope, nameof(applicationScope));

        _applicationScope = applicationScope;
        // Types is filled here, after _applicationScope is set, and is never rebuilt afterwards.
        Types = GetTypes(Assemblies);
    }

    /// <summary>
    /// ToList fixes the set of candidate types first. Instances are then created by Select, and an
    /// object that is not a T becomes null under the as cast and is dropped by WhereNotNull.
    /// </summary>
    public IEnumerable<T> GetInstances<T, TAttribute>() where T : class where TAttribute : Attribute =>
        TypesWithAttribute<TAttribute>().ToList().Select(t => CreateInstance<T>(t) as T).WhereNotNull();

    /// <summary>
    /// Interfaces, abstract types and open generics are skipped because they cannot be
    /// instantiated. Each remaining type assignable to T is built through CreateInstance.
    /// </summary>
    public IEnumerable<T> GetInstances<T>() where T : class =>
        TypesWithBase<T>()
            .Where(t => t is not null and { IsInterface: false, IsAbstract: false, ContainsGenericParameters: false })
            .Select(t => CreateInstance<T>(t) as T).WhereNotNull();

    private object? CreateInstance<T>(Type t) where T : class
    {
        // Only the first public constructor is used, and a type without any public constructor
        // throws ArgumentException.
        System.Reflection.ConstructorInfo? constructorInfo = t.GetConstructors().FirstOrDefault();
        if (constructorInfo == null)
            throw new ArgumentException($"{t.Name} hasn't constructor");

        System.Reflection.ParameterInfo[] constructorParams = constructorInfo.GetParameters();
        if (constructorParams.Length == 0)
            return Activator.CreateInstance(t);

        object?[] parameters = new object?[constructorParams.Length];
        for (int i = 0; i < constructorParams.Length; i++)
        {
            Type parameterType = constructorParams[i].ParameterType;
            // Each parameter is resolved by its exact type from the application scope or its
            // parents, and the first parameter that cannot be resolved stops creation with
            // ArgumentException. For example, with a constructor taking types A and B where only A
            // is registered, A resolves and then B throws.
            if (_applicationScope.TryResolve(parameterType, out object? p))
            {
                parameters[i] = p;
            }
            else
                throw new ArgumentException($"Can't resolve parameter {parameterType.Name} of constructor for type {t.Name}");
        }

        return Activator.CreateInstance(t, parameters);
    }

    public ConstantList<Type> Types { get; }

    public TypeEnumeration EnumerateTypes()
    {
        // Each call starts a new TypeEnumeration over the full Types list, and the attribute and
        // base-type helpers build on it.
        return new TypeEnumeration(Types.AsEnumerable());
    }

    public TypeEnumeration TypesWithAttribute<TAttribute>() where TAttribute : Attribute =>
        EnumerateTypes().WithAttribute<TAttribute>();

    public TypeEnumeration TypesWithBase<TBase>() =>
        EnumerateTypes().WhereAssignableTo<TBase>();

    public TypeEnumeration TypesWithBase(Type baseType)
    {
        Guard.ThrowIf.Argument.IsNull(baseType, nameof(baseType));

        return EnumerateTypes().WhereAssignableTo(baseType);
    }

    private ConstantList<Type> GetTypes(ConstantList<System.Reflection.Assembly> assemblies)
    {
        ConstantList<Type>.Builder typesList = ConstantList.CreateBuilder<Type>(assemblies.Count);
        foreach (var assembly in assemblies)
        {
            foreach (var t in assembly.GetTypes())
            {
                // Types marked with InterceptorProxyClassAttribute are left out, so neither the
                // filters nor GetInstances ever see them.
                if (t.GetCustomAttribute<InterceptorProxyClassAttribute>() == null)
                {
                    typesList.Add(t);
                }
            }
        }

        return typesList.MoveToConstant();
    }
}
