/*
 * Describes a reference dictionary field by its id, key type, read-write value type and the
 * IReferenceDictionary field type. The abstract base leaves the cloner open, and the sealed
 * subclass fixes it to TCloner, which must clone references of the read-only type.
 */
using Galmeria.ModelsRepository.DataProvider;
using Galmeria.ModelsRepository.Cloning;
using Guard;

namespace Galmeria.ModelsRepository.Objects.Implementation;

public abstract class DataReferenceDictionaryFieldDescriptor<TKey, TReference, TReadOnlyReference> : IDataReferenceDictionaryFieldDescriptor
    where TReadOnlyReference : class, IReadOnlyRepositoryObject
    where TReference : class, IReadWriteRepositoryObject
{
	/// <summary>
	/// Internal, so only types in this assembly can derive. It takes a raw string and wraps it in a
	/// DataReferenceDictionaryFieldId after the null check.
	/// </summary>
	internal DataReferenceDictionaryFieldDescriptor(string fieldId)
	{
		ThrowIf.Argument.IsNull(fieldId);
		FieldId = new DataReferenceDictionaryFieldId(fieldId);
	}

	public DataReferenceDictionaryFieldId FieldId { get; }

	public Type KeyType => typeof(TKey);

	public Type ValueType => typeof(TReference);

	/// <summary>
	/// TKey has no constraint here, while ValueType is always the read-write reference type.
	/// </summary>
	public Type FieldType => typeof(IReferenceDictionary<TKey, TReference>);

    public abstract Type FieldCloner { get; }
}

public sealed class DataReferenceDictionaryFieldDescriptor<TKey, TReference, TReadOnlyReference, TCloner> : DataReferenceDictionaryFieldDescriptor<TKey, TReference, TReadOnlyReference>
    where TReference : class, IReadWriteRepositoryObject
    where TReadOnlyReference : class, IReadOnlyRepositoryObject
    where TCloner : IConcurrentDataPropertyReferenceCloner<TReadOnlyReference>
{
    public DataReferenceDictionaryFieldDescriptor(string fieldId) : base(fieldId)
    {
        ThrowIf.Argument.IsNull(fieldId);
    }

    /// <summary>
    /// FieldCloner yields the cloner's Type, never an instance.
    /// </summary>
    public override Type FieldCloner => typeof(TCloner);
}
