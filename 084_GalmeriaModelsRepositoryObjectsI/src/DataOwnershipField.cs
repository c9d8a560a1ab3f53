/*
 * Describes an owned reference field by its id and read-write field type. It names no cloner, so
 * FieldCloner is always null.
 */
using Galmeria.ModelsRepository.DataProvider;
using Galmeria.ModelsRepository.Cloning;
using Guard;

namespace Galmeria.ModelsRepository.Objects.Implementation;

public sealed class DataOwnershipField<TReference, TReadOnlyReference> : IDataReferenceFieldDescriptor
	where TReadOnlyReference : class, IReadOnlyRepositoryObject
	where TReference : class, IReadWriteRepositoryObject
{
	internal DataOwnershipField(string fieldId)
	{
		ThrowIf.Argument.IsNull(fieldId);
		// The raw string is wrapped in a DataReferenceFieldId after the null check.
		FieldId = new DataReferenceFieldId(fieldId);
	}

	public DataReferenceFieldId FieldId { get; }

	public Type FieldType => typeof(TReference);

	public Type? FieldCloner => null;
}
