/*
 * Describes a reference collection field by its id, the read-write element type and the
 * IReferenceCollection field type. The abstract base leaves the cloner open, and the sealed
 * subclass fixes it to TCloner, which must clone references of the read-only type.
 */
using Galmeria.ModelsRepository.DataProvider;
using Galmeria.ModelsRepository.Cloning;
using Guard;

namespace Galmeria.ModelsRepository.Objects.Implementation;

public abstract class DataReferenceCollectionField<TReference, TReadOnlyReference> : IDataReferenceCollectionFieldDescriptor
	where TReadOnlyReference : class, IReadOnlyRepositoryObject
	where TReference : class, IReadWriteRepositoryObject
{
	/// <summary>
	/// Being internal, this constructor lets only types in this assembly derive from the base.
	/// </summary>
	internal DataReferenceCollectionField(DataReferenceCollectionFieldId fieldId)
	{
		ThrowIf.Argument.IsNull(fieldId);
		FieldId = fieldId;
	}

	public DataReferenceCollectionFieldId FieldId { get; }

	public Type ElementType => typeof(TReference);

	/// <summary>
	/// FieldType is the collection interface, while ElementType gives the read-write type of each
	/// entry.
	/// </summary>
	public Type FieldType => typeof(IReferenceCollection<TReference>);

	public abstract Type FieldCloner { get; }
}

public sealed class DataReferenceCollectionField<TReference, TReadOnlyReference, TCloner> : DataReferenceCollectionField<TReference, TReadOnlyReference>
	where TReference : class, IReadWriteRepositoryObject
    where TReadOnlyReference : class, IReadOnlyRepositoryObject
    where TCloner : IConcurrentDataPropertyReferenceCloner<TReadOnlyReference>
{
    public DataReferenceCollectionField(DataReferenceCollectionFieldId fieldId) : base(fieldId)
    {
        ThrowIf.Argument.IsNull(fieldId);
    }

    /// <summary>
    /// FieldCloner yields the cloner's Type, never an instance.
    /// </summary>
    public override Type FieldCloner => typeof(TCloner);
}
