/*
 * Describes a single reference field by its id and read-write field type. The abstract base leaves
 * the cloner open, and the sealed subclass fixes it to TCloner, which must clone references of the
 * read-only type.
 */
using Galmeria.ModelsRepository.DataProvider;
using Galmeria.ModelsRepository.Cloning;
using Guard;

namespace Galmeria.ModelsRepository.Objects.Implementation;

public abstract class DataReferenceField<TReference, TReadOnlyReference> : IDataReferenceFieldDescriptor
	where TReadOnlyReference : class, IReadOnlyRepositoryObject
	where TReference : class, IReadWriteRepositoryObject
{
	/// <summary>
	/// Unlike the other field bases, this constructor is protected, so subclasses outside this
	/// assembly may call it.
	/// </summary>
	protected DataReferenceField(DataReferenceFieldId fieldId)
	{
		ThrowIf.Argument.IsNull(fieldId);
		FieldId = fieldId;
	}

	public DataReferenceFieldId FieldId { get; }

	/// <summary>
	/// FieldType is the read-write type, while TReadOnlyReference only constrains which cloner
	/// fits.
	/// </summary>
	public Type FieldType => typeof(TReference);

	public abstract Type FieldCloner { get; }
}

public sealed class DataReferenceField<TReference, TReadOnlyReference, TCloner> : DataReferenceField<TReference, TReadOnlyReference>
	where TReference : class, IReadWriteRepositoryObject
    where TReadOnlyReference : class, IReadOnlyRepositoryObject
    where TCloner : IConcurrentDataPropertyReferenceCloner<TReadOnlyReference>
{
    public DataReferenceField(DataReferenceFieldId fieldId) : base(fieldId)
    {
        ThrowIf.Argument.IsNull(fieldId);
    }

    public override Type FieldCloner => typeof(TCloner);
}
