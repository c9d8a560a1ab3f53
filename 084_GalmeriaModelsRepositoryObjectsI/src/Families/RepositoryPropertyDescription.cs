/*
 * Stores one custom property's description as a repository object. Name, category, clarification
 * and the list of valid range values are read and written through GetValue and SetValue. The
 * property id and the value type definition id are cached in fields after the first read or after
 * Init. The value type is resolved once through the connection's type definition schema and
 * cached. The owning family is found by a backward reference from a custom family description's
 * CustomProperties field. Several members return fixed values instead of stored ones.
 */
using System.Diagnostics.CodeAnalysis;
using Galmeria.CommonValueObjects;
using Galmeria.ModelsRepository.Connection;
using Galmeria.ModelsRepository.DataProvider;
using Galmeria.ModelsRepository.Families;
using Galmeria.ModelsRepository.PredefinedFamilies;
using Galmeria.ModelsRepository.PredefinedFamilies.Enums;
using Guard;

namespace Galmeria.ModelsRepository.Objects.Implementation.Families;

[DataType("PropertyDescription")]
internal sealed class RepositoryPropertyDescription
	: RepositoryObject<RepositoryPropertyDescriptionData>
	, IReadOnlyRepositoryPropertyDescription
	, IRepositoryPropertyDescriptionInit
	, IRepositoryPropertyDescription
{
	/// <summary>
	/// Caches filled on first read or by Init; nothing else in this class refreshes them.
	/// </summary>
	private DataValueFieldId? _propertyId;
	private TypeDefinitionId? _valueTypeDefinitionId;
	/// <summary>
	/// Built from the cached type definition id on first use of ValueType and kept from then on.
	/// </summary>
	private Type? _valueType;

	#region Public methods

	public RepositoryPropertyDescription(
		InstanceId id,
		IRepositoryConnectionDataAccess connectionDataAccess,
		IDataDescriptor<
			RepositoryPropertyDescription,
			RepositoryPropertyDescriptionData,
			IRepositoryPropertyDescription,
			IReadOnlyRepositoryPropertyDescription> dataDescriptor)
		: base(in id, connectionDataAccess, dataDescriptor)
	{
		// These run after the base constructor has already received the same arguments.
		ThrowIf.Argument.IsNull(connectionDataAccess);
		ThrowIf.Argument.IsNull(dataDescriptor);
	}

	#endregion
	#region INoSqlFamilyPropertyDescription implementation

	/// <inheritdoc />
	public bool TryGetFamilyDescription([MaybeNullWhen(false)] out IFamilyDescription familyDescription)
	{
		// Takes the first custom family description whose CustomProperties field refers back to
		// this object; if there is none, the result is null and the method returns false.
		familyDescription = GetFirstOrDefaultBackwardReferences<IReadOnlyCustomFamilyDescription>(CustomFamilyDescriptionDataFieldIds.CustomProperties);
		return familyDescription is not null;
	}

	#endregion
	#region IPropertyDescription implementation
	/// <inheritdoc />
	public string Watermark => null!;

	/// <inheritdoc />
	public DataValueFieldId PropertyId => _propertyId ??= GetValue<DataValueFieldId>(Data.PropertyId);

	/// <inheritdoc />
	public TypeDefinitionId ValueTypeDefinitionId => _valueTypeDefinitionId ??= GetValue<TypeDefinitionId>(Data.ValueTypeDefinitionId);

	/// <inheritdoc />
	public string Name
	{
		get => GetValue<string>(Data.Name);
		set
		{
			ThrowIf.Argument.IsNull(value);
			SetValue(Data.Name, value);
		}
	}

	/// <inheritdoc />
	public string CategoryName
	{
		get => GetValue<string>(Data.CategoryName);
		set
		{
			ThrowIf.Argument.IsNull(value);
			SetValue(Data.CategoryName, value);
		}
	}

	/// <inheritdoc />
	public string Clarification
	{
		get => GetValue<string>(Data.Clarification);
		set
		{
			ThrowIf.Argument.IsNull(value);
			SetValue(Data.Clarification, value);
		}
	}

	/// <inheritdoc />
	public PropertyEditMode EditMode => PropertyEditMode.Exact;

	/// <inheritdoc />
	public IReadOnlyList<CustomEnumValue>? RangeValidValues
	{
		get => GetValue<IReadOnlyList<CustomEnumValue>>(Data.RangeValidValues);
		set
		{
			// The property type allows null, but the setter rejects it, so null can't be stored
			// through this setter.
			ThrowIf.Argument.IsNull(value);
			SetValue(Data.RangeValidValues, value);
		}
	}

	/// <inheritdoc />
	public PredefinedFamilies.ReferencedObjectType? ReferencedObjectType => default;

	/// <inheritdoc />
	public IReadOnlyRepositoryPropertyDescription AsReadOnly() => this;
	#endregion
	#region IRepositoryPropertyDescription implementation

	/// <summary>
	/// A two-step lookup: it gets the cached ValueTypeDefinitionId, then asks the schema for that
	/// definition's ValueType; the result is stored in _valueType.
	/// </summary>
	public Type ValueType => _valueType ??= ConnectionDataAccess.TypeDefinitionSchema.GetTypeDefinition(ValueTypeDefinitionId).ValueType;

	public LockState LockState => LockState.Local;

	/// <inheritdoc />
	public void Init(DataValueFieldId propertyId, TypeDefinitionId propertyType, string name, string? categoryName = null)
	{
		ThrowIf.Argument.IsNull(propertyId);
		ThrowIf.Argument.IsNull(propertyType);
		ThrowIf.Argument.IsNull(name);

		// The id and type are written to data before the caches below are set, so later reads of
		// PropertyId and ValueTypeDefinitionId agree with the stored fields.
		SetValue(Data.PropertyId, propertyId);
		SetValue(Data.ValueTypeDefinitionId, propertyType);
		SetValue(Data.Name, name);
		// A missing category is stored as an empty string, so Init(id, type, "Width") leaves the
		// category field holding an empty string, not null.
		SetValue(Data.CategoryName, categoryName ?? string.Empty);

		// Seeding the caches here means PropertyId and ValueTypeDefinitionId return these values
		// without reading them back from data.
		_propertyId = propertyId;
		_valueTypeDefinitionId = propertyType;
	}
	#endregion
}
