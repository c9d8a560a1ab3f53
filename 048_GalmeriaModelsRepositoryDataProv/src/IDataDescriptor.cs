/*
 * Describes a data object type to the repository: its id, its read and write interface types, its
 * implementation type and its fields. Fields come in five lists: value, ownership, reference,
 * reference-collection and reference-dictionary. Every field descriptor gives a FieldType and a
 * FieldCloner type plus a FieldId whose id type matches its kind.
 */
using System;
using System.Collections.Generic;

namespace Galmeria.ModelsRepository.DataProvider
{
	/// <summary>
	/// Selects which of the two interface types GetInterface returns.
	/// </summary>
	public enum DataIfaceType
	{
		ReadIface,
		WriteIface
	}

	public interface IDataDescriptor
	{
		/// <summary>
		/// Идентификатор типа объекта данных
		/// </summary>
		DataTypeId DataTypeId { get; }

		/// <summary>
		/// Тип интерфейса предоставляющего доступ для записи полей данных
		/// </summary>
		Type WriteIfaceType { get; }

		/// <summary>
		/// Тип интерфейса предоставляющего доступ только для чтения полей данных
		/// </summary>
		Type ReadIfaceType { get; }

		/// <summary>
		/// Chooses between the read and write interface types by a DataIfaceType value instead of
		/// by property name.
		/// </summary>
		Type GetInterface(DataIfaceType ifaceType);

		/// <summary>
		/// Тип реализации, содержащий значения полей данных
		/// </summary>
		Type ImplType { get; }

		IReadOnlyList<IDataValueFieldDescriptor> ValueFields { get; }

		/// <summary>
		/// Ownership fields use the same descriptor type as ReferenceFields, so only the list that
		/// holds a descriptor tells the two kinds apart.
		/// </summary>
		IReadOnlyList<IDataReferenceFieldDescriptor> OwnershipFields { get; }

		IReadOnlyList<IDataReferenceFieldDescriptor> ReferenceFields { get; }

		IReadOnlyList<IDataReferenceCollectionFieldDescriptor> ReferenceCollectionFields { get; }

		IReadOnlyList<IDataReferenceDictionaryFieldDescriptor> ReferenceDictionaryFields { get; }
	}

	public interface IDataFieldDescriptor
	{
		Type FieldType { get; }

		/// <summary>
		/// FieldCloner is given as a Type, not as an instance.
		/// </summary>
		Type FieldCloner { get; }
	}

	public interface IDataValueFieldDescriptor : IDataFieldDescriptor
	{
		DataValueFieldId FieldId { get; }
	}

	public interface IDataReferenceFieldDescriptor : IDataFieldDescriptor
	{
		DataReferenceFieldId FieldId { get; }
	}

	public interface IDataReferenceCollectionFieldDescriptor : IDataFieldDescriptor
	{
		/// <summary>
		/// ElementType is the type of each item in the collection, separate from FieldType.
		/// </summary>
		Type ElementType { get; }

		DataReferenceCollectionFieldId FieldId { get; }
	}

	public interface IDataReferenceDictionaryFieldDescriptor : IDataFieldDescriptor
	{
		Type KeyType { get; }

		Type ValueType { get; }

		DataReferenceDictionaryFieldId FieldId { get; }
	}

	/// <summary>
	/// Repeats IDataDescriptor's five field lists without the type information, yet IDataDescriptor
	/// does not derive from it.
	/// </summary>
	public interface IDataFields
	{
		IReadOnlyList<IDataValueFieldDescriptor> ValueFields { get; }

		IReadOnlyList<IDataReferenceFieldDescriptor> OwnershipFields { get; }

		IReadOnlyList<IDataReferenceFieldDescriptor> ReferenceFields { get; }

		IReadOnlyList<IDataReferenceCollectionFieldDescriptor> ReferenceCollectionFields { get; }

		IReadOnlyList<IDataReferenceDictionaryFieldDescriptor> ReferenceDictionaryFields { get; }
	}
}
