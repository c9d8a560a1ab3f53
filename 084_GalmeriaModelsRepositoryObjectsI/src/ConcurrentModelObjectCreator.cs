/*
 * Builds repository objects of the implementation type a data descriptor names by calling one of
 * that type's constructors through a delegate compiled from an expression tree. Each
 * implementation type is compiled at most once and kept in a concurrent dictionary of lazy
 * delegates, so parallel callers share one delegate per type.
 */
using Galmeria.Core.Container.Attributes;
using Galmeria.Core.Container.LifetimeScopes;
using Galmeria.ModelsRepository.Connection;
using Galmeria.ModelsRepository.DataProvider;
using Guard;
using System.Collections.Concurrent;
using System.Linq.Expressions;
using System.Reflection;

namespace Galmeria.ModelsRepository.Objects.Implementation;

[InstancePerMatchingLifetimeScope(typeof(IApplicationLifetimeTag))]
internal sealed class ConcurrentModelObjectCreator : IConcurrentModelObjectCreator
{
    /// <summary>
    /// The Lazy wrapper matters because GetOrAdd may run its factory more than once under
    /// contention, but only one Lazy is stored, and its default thread-safe Value compiles once.
    /// </summary>
    private readonly ConcurrentDictionary<Type, Lazy<Func<InstanceId, IRepositoryConnectionDataAccess, IDataDescriptor, IRepositoryObject>>> _dictionary = new();

    public IRepositoryObject NewModelObject(IRepositoryConnectionDataAccess connection, IDataDescriptor dataDescriptor, InstanceId id)
    {
        ThrowIf.Argument.IsNull(connection);
        ThrowIf.Argument.IsNull(dataDescriptor);
        // The key is dataDescriptor.ImplType, so descriptors with the same implementation type
        // share one delegate, which is called with id, connection and descriptor in constructor
        // order.
        return _dictionary.GetOrAdd(dataDescriptor.ImplType, type => new Lazy<Func<InstanceId, IRepositoryConnectionDataAccess, IDataDescriptor, IRepositoryObject>>(() => Compile(type))).Value(id, connection, dataDescriptor);
    }

    private static Func<InstanceId, IRepositoryConnectionDataAccess, IDataDescriptor, IRepositoryObject> Compile(Type type)
    {
        // Takes the first public constructor with exactly three parameters typed InstanceId,
        // IRepositoryConnectionDataAccess and IDataDescriptor in that order, or subtypes of them.
        // If several match, GetConstructors order decides.
        var constructorInfo = type.GetConstructors().Select(constructor => (constructor, parameters: constructor.GetParameters())).Where(candidate => candidate.parameters.Length == 3)
            .Where(candidate => typeof(InstanceId).IsAssignableFrom(candidate.parameters[0].ParameterType))
            .Where(candidate => typeof(IRepositoryConnectionDataAccess).IsAssignableFrom(candidate.parameters[1].ParameterType))
            .Where(candidate => typeof(IDataDescriptor).IsAssignableFrom(candidate.parameters[2].ParameterType))
            .Select(candidate => candidate.constructor)
            .FirstOrDefault();
        // A type with no matching constructor throws here, inside Lazy.Value, and Lazy caches that
        // exception, so later calls for the type rethrow it.
        ThrowIf.Variable.IsNull(constructorInfo, $"constructorInfo for {type.FullName}");
        var parameters = constructorInfo.GetParameters();
        var instanceIdParameter = Expression.Parameter(typeof(InstanceId));
        var connectionParameter = Expression.Parameter(typeof(IRepositoryConnectionDataAccess));
        var dataDescriptorParameter = Expression.Parameter(typeof(IDataDescriptor));
        // Expression.Convert casts each argument to the constructor's declared parameter type, so
        // an argument that is not that subtype throws InvalidCastException when the delegate runs.
        return Expression.Lambda<Func<InstanceId, IRepositoryConnectionDataAccess, IDataDescriptor, IRepositoryObject>>(Expression.New(constructorInfo, Expression.Convert(instanceIdParameter, parameters[0].ParameterType), Expression.Convert(connectionParameter, parameters[1].ParameterType), Expression.Convert(dataDescriptorParameter, parameters[2].ParameterType)), instanceIdParameter, connectionParameter, dataDescriptorParameter).Compile();
    }
}
