/*
 * Builds, once at construction, the tables that map repository object types to their data
 * descriptors. For each type from the provider, reflection finds the data type argument of
 * IRepositoryObject<> and picks the most derived read-write and read-only interfaces. It then
 * creates a closed DataDescriptor<,,,> with the attribute's DataName. Each descriptor is indexed
 * by its data type id and by each of its three types. After the constructor, the tables are only
 * read: by id, by type or by assignability.
 */
using System.Reflection;
using Galmeria.Collections.WriteProtected.Constant.Set;

namespace Galmeria.ModelsRepository.Implementation.DataSchema;

/// <summary>
/// The data descriptors of the repository object types that the provider finds by <typeparamref name="TAttribute"/>:
/// each type names its data (<see cref="IRepositoryObject{TObjectData}"/>), its most derived read-write and
/// read-only interfaces, and its data type id (the attribute's name).
/// </summary>
internal abstract class ConcurrentRepositoryDataSchema<TAttribute> : IConcurrentRepositoryDataSchema
    where TAttribute : Attribute, IDataTypeAttribute
{
    /// <summary>
    /// Holds one descriptor per data type id. A second type declaring the same id fails
    /// construction with the names of both implementation types.
    /// </summary>
    private readonly Dictionary<DataTypeId, IDataDescriptor> _descriptorsById = new();
    /// <summary>
    /// Keyed by the implementation type, the read-write interface and the read-only interface, so
    /// GetData(Type) finds a descriptor from any of the three. A type claimed by two descriptors
    /// fails construction.
    /// </summary>
    private readonly Dictionary<Type, IDataDescriptor> _descriptorsByType = new();

    protected ConcurrentRepositoryDataSchema(IConcurrentDataTypeProvider<TAttribute> dataTypeProvider)
    {
        Guard.ThrowIf.Argument.IsNull(dataTypeProvider, nameof(dataTypeProvider));

        foreach (var type in dataTypeProvider.Types)
        {
            var descriptor = CreateDescriptor(type, type.GetCustomAttributeOrThrow<TAttribute>().DataName);

            if (!_descriptorsById.TryAdd(descriptor.DataTypeId, descriptor))
                throw new MultypleImplementationsFoundException($"Data type {descriptor.DataTypeId} has more than one implementation: {type}, {_descriptorsById[descriptor.DataTypeId].ImplType}");

            foreach (var key in new[] { descriptor.ImplType, descriptor.WriteIfaceType, descriptor.ReadIfaceType })
            {
                if (!_descriptorsByType.TryAdd(key, descriptor))
                    throw new MultypleImplementationsFoundException($"Type {key} has more than one implementation: {type}, {_descriptorsByType[key].ImplType}");
            }
        }
    }

    public IEnumerable<IDataDescriptor> DataDescriptors => _descriptorsById.Values;

    public IDataDescriptor GetData(DataTypeId typeId)
        => _descriptorsById.TryGetValue(typeId, out var descriptor)
            ? descriptor
            : throw new KeyNotFoundException($"No data descriptor for the data type {typeId}");

    public IDataDescriptor GetData(Type ifaceType)
    {
        Guard.ThrowIf.Argument.IsNull(ifaceType, nameof(ifaceType));

        return _descriptorsByType.TryGetValue(ifaceType, out var descriptor)
            ? descriptor
            : throw new KeyNotFoundException($"No data descriptor for the type {ifaceType}");
    }

    /// <summary>
    /// Matches by assignability of the implementation type. Passing one type's read-only interface
    /// therefore returns that type's id plus the id of every other implementation that also
    /// implements it. The result is an empty set when nothing matches.
    /// </summary>
    public ConstantSet<DataTypeId> GetDataIdsOfType(Type keyType)
    {
        Guard.ThrowIf.Argument.IsNull(keyType, nameof(keyType));

        return _descriptorsById.Values
            .Where(descriptor => keyType.IsAssignableFrom(descriptor.ImplType))
            .Select(descriptor => descriptor.DataTypeId)
            .ToConstantSet();
    }

    private static IDataDescriptor CreateDescriptor(Type type, string dataName)
    {
        var interfaces = type.GetInterfaces();
        // SingleOrDefault throws if the type implements IRepositoryObject<> for two data types.
        // When there is no match, the null skips GetGenericArguments and the ?? throws.
        var dataType = interfaces
            .SingleOrDefault(i => i.IsGenericType && i.GetGenericTypeDefinition() == typeof(IRepositoryObject<>))
            ?.GetGenericArguments()[0]
            ?? throw new InvalidOperationException($"{type} does not implement {typeof(IRepositoryObject<>)}");

        // IReadWriteRepositoryObject itself is among the candidates. An interface IFoo extending
        // it inherits all of its interfaces plus IReadWriteRepositoryObject itself, so IFoo's
        // count is at least one higher and IFoo is chosen.
        var writeIface = MostDerived(interfaces.Where(typeof(IReadWriteRepositoryObject).IsAssignableFrom), type, typeof(IReadWriteRepositoryObject));
        // Read-write interfaces are filtered out here so that the read-only interface picked is
        // never one that also allows writing.
        var readIface = MostDerived(interfaces.Where(i => typeof(IReadOnlyRepositoryObject).IsAssignableFrom(i) && !typeof(IReadWriteRepositoryObject).IsAssignableFrom(i)),
                                    type, typeof(IReadOnlyRepositoryObject));

        var descriptorType = typeof(DataDescriptor<,,,>).MakeGenericType(type, dataType, writeIface, readIface);

        return (IDataDescriptor)Activator.CreateInstance(descriptorType, dataName)!;
    }

    /// <summary>
    /// OrderByDescending is stable, so on a tie the candidate that comes first in GetInterfaces
    /// order is taken.
    /// </summary>
    private static Type MostDerived(IEnumerable<Type> candidates, Type type, Type baseIface)
        => candidates.OrderByDescending(i => i.GetInterfaces().Length).FirstOrDefault()
           ?? throw new InvalidOperationException($"{type} does not implement {baseIface}");
}
