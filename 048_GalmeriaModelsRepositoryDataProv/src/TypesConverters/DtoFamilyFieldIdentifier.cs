using Newtonsoft.Json;
using Galmeria.Common.CodeConventions.Attributes;
using Guard;

namespace Galmeria.ModelsRepository.DataProvider.TypesConverters;

/// <summary>
/// This represents the DTO object of build-in CLR type.
/// </summary>
[Serializable]
public sealed class DtoFamilyFieldIdentifier
{
	/// <summary>
	/// Default-initializes a new instance of the <see cref="DtoFamilyFieldIdentifier"/> type.
	/// </summary>
	public DtoFamilyFieldIdentifier()
	{
	}

	/// <summary>
	/// Initializes new instance of the <see cref="DtoFamilyFieldIdentifier"/> type with value from <paramref name="identifier"/>.
	/// </summary>
	/// <param name="identifier">Non-<see langword="null"/> value of type <see cref="FamilyFieldIdentifier"/>.</param>
	/// <exception cref="ArgumentNullException"><paramref name="identifier"/> is <see langword="null"/>.</exception>
	public DtoFamilyFieldIdentifier(FamilyFieldIdentifier identifier)
	{
		// Rejects a missing source before any member is read, so a null argument surfaces as
		// ArgumentNullException rather than NullReferenceException.
		Guard.ThrowIf.Argument.IsNull(identifier);

		// The facade id and the nested location are flattened into plain fields, so the serialized
		// form holds only Guid, string, location and uint values.
		FamilyId       = (Guid)identifier.FacadeId;
		FieldId        = (string)identifier.FieldId;
		FamilyLocation = identifier.FamilyLocation.Location;
		Level          = identifier.FamilyLocation.Level;
	}

	/// <summary>
	/// Id of family that contains field.
	/// </summary>
	public Guid FamilyId { get; set; }
	
	/// <summary>
	/// Id of data field inside the family.
	/// </summary>
	public string? FieldId { get; set; }

	/// <summary>
	/// Family location.
	/// </summary>
	public FamilyLocation FamilyLocation { get; set; }
	
	/// <summary>
	/// Family level inside hierarchic structure.
	/// </summary>
	public uint Level { get; set; }

	/// <summary>
	/// Converts instance of the <see cref="DtoFamilyFieldIdentifier"/> to <see cref="FamilyFieldIdentifier"/>.
	/// </summary>
	/// <param name="defaultLocation">Data field location. If not set, the value from <see cref="DtoFamilyFieldIdentifier.FamilyLocation"/> is used. </param>
	/// <returns>The value of type <see cref="FamilyFieldIdentifier"/> that corresponds to current instance.</returns>
	/// <exception cref="DtoWasNotInitException">Current object value was not initialized correctly.</exception>
	public FamilyFieldIdentifier ToFamilyFieldIdentifier(FamilyLocation? defaultLocation = default)
	{
		// FieldId is the only member with no usable default after deserialization; a Guid of zero
		// or a level of zero still converts.
		if (FieldId == null)
		{
			// The message is the type's ToString text, falling back to an empty string when that
			// returns null.
			throw new DtoWasNotInitException(ToString() ?? string.Empty);
		}

		// An explicit defaultLocation overrides the stored FamilyLocation; the stored Level is
		// kept either way.
		return new(
			new FamilyFacadeId(FamilyId),
			new DataValueFieldId(FieldId!),
			new FamilyLocationInHierarchy(defaultLocation ?? FamilyLocation, Level));
	}
}

/// <summary>
/// Registered as the converter for this type pair; FromDto never passes a location override, so the
/// stored FamilyLocation always applies.
/// </summary>
[ImplementationFor(typeof(ITypesConverter<FamilyFieldIdentifier, DtoFamilyFieldIdentifier>))]
[Scaffold]
internal sealed class DtoFamilyFieldIdentifierConverter : DtoConverter<FamilyFieldIdentifier, DtoFamilyFieldIdentifier>
{
	public override DtoFamilyFieldIdentifier ToDto(FamilyFieldIdentifier objInstance)
	{
		Guard.ThrowIf.Argument.IsNull(objInstance);
		return new(objInstance);
	}

	public override FamilyFieldIdentifier FromDto(DtoFamilyFieldIdentifier dtoObject)
	{
		Guard.ThrowIf.Argument.IsNull(dtoObject);
		return dtoObject.ToFamilyFieldIdentifier();
	}
}
