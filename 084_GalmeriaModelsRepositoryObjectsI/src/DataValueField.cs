/*
 * Describes a plain value field by its id and its CLR type TValue. Value fields carry no cloner,
 * so FieldCloner is null.
 */
using Galmeria.ModelsRepository.DataProvider;
using Galmeria.ModelsRepository.Cloning;
using Guard;

namespace Galmeria.ModelsRepository.Objects.Implementation;

public sealed class DataValueField<TValue> : IDataValueFieldDescriptor
{
	internal DataValueField(DataValueFieldId fieldId)
	{
		ThrowIf.Argument.IsNull(fieldId);
		FieldId = fieldId;
	}

	public DataValueFieldId FieldId { get; }

	public Type FieldType => typeof(TValue);

	public Type FieldCloner => null;
}
