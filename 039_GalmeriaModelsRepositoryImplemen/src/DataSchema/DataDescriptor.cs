/*
 * Describes one repository data type by tying its implementation type and its read and write
 * interface types to a data-type identifier and to the field lists of a new data object. The
 * generic constraints require the implementation to implement both interfaces and the data class
 * to be default-constructible.
 */
namespace Galmeria.ModelsRepository.Implementation.DataSchema;

public sealed class DataDescriptor<TObject, TObjectData, TWriteIface, TReadIface> : IDataDescriptor<TObject, TObjectData, TWriteIface, TReadIface>
	where TObject : IRepositoryObject<TObjectData>, TWriteIface, TReadIface
	where TObjectData : class, IDataFields, new()
	where TWriteIface: IReadWriteRepositoryObject
	where TReadIface: IReadOnlyRepositoryObject
{
	public TObjectData Data { get; }
		
	public DataDescriptor(string dataId)
	{
		Guard.ThrowIf.Argument.IsNull(dataId, nameof(dataId));
			
		DataTypeId = new(dataId);
		// The new() constraint on TObjectData allows this default construction, and this instance
		// is the source of every field list below.
		Data = new();
		// Each list is read once here and stored, so the getters never consult Data again.
		ValueFields = Data.ValueFields;
		OwnershipFields = Data.OwnershipFields;
		ReferenceFields = Data.ReferenceFields;
		ReferenceCollectionFields = Data.ReferenceCollectionFields;
		ReferenceDictionaryFields = Data.ReferenceDictionaryFields;
	}

	public DataTypeId DataTypeId { get; }
	public Type WriteIfaceType => typeof(TWriteIface);
	public Type ReadIfaceType => typeof(TReadIface);
	public Type ImplType => typeof(TObject);
	public IReadOnlyList<IDataValueFieldDescriptor> ValueFields { get; }
	public IReadOnlyList<IDataReferenceFieldDescriptor> OwnershipFields { get; }
	public IReadOnlyList<IDataReferenceFieldDescriptor> ReferenceFields { get; }
	public IReadOnlyList<IDataReferenceCollectionFieldDescriptor> ReferenceCollectionFields { get; }
	public IReadOnlyList<IDataReferenceDictionaryFieldDescriptor> ReferenceDictionaryFields { get; }

	/// <summary>
	/// Any other value, such as an integer cast to the enum, throws ArgumentOutOfRangeException.
	/// </summary>
	public Type GetInterface(DataIfaceType ifaceType) => ifaceType switch
	{
		DataIfaceType.ReadIface => ReadIfaceType,
		DataIfaceType.WriteIface => WriteIfaceType,
		_ => throw new ArgumentOutOfRangeException(nameof(ifaceType), ifaceType, null)
	};
}
