/*
 * A family object whose definition comes from a custom family description stored as a reference in
 * its data record. Family.Initialize calls SetFamilyDescription, which writes that reference.
 * FamilyDescription reads it back through the same private property, so property lookups in the
 * base class resolve against it. The explicit property order is kept as a stored dictionary, and
 * facades are resolved by the connection.
 */
using Galmeria.ModelsRepository.Connection;
using Galmeria.ModelsRepository.DataProvider;
using Galmeria.ModelsRepository.Families;

namespace Galmeria.ModelsRepository.Objects.Implementation.Families;

[DataType("CustomFamilyInstance")]
public sealed class CustomFamilyInstance : Family<CustomFamilyData, IReadOnlyCustomFamilyDescription>, ICustomFamily, IReadOnlyCustomFamily
{
    public CustomFamilyInstance(
        InstanceId id,
        IRepositoryConnectionDataAccess connectionDataAccess,
        IDataDescriptor<CustomFamilyInstance, CustomFamilyData, ICustomFamily, IReadOnlyCustomFamily> dataDescriptor) : base(id, connectionDataAccess, dataDescriptor)
    {
        Guard
            .ThrowIf
            .Argument
            .IsNull(connectionDataAccess);

        Guard
            .ThrowIf
            .Argument
            .IsNull(dataDescriptor);
    }

    private IReadOnlyCustomFamilyDescription CustomFamilyDescription
    {
        get
        {
            // Resolved with the empty context id. If the reference resolves to null, the guard
            // throws instead of returning null to property lookups.
            var familyDescriptionRead = GetReadOnlyReferenceObject<ICustomFamilyDescription, IReadOnlyCustomFamilyDescription>(Data.CustomFamilyDescription, InstanceContextId.EmptyContextId);
            Guard
                .ThrowIf
                .Variable
                .IsNull(familyDescriptionRead);

            return familyDescriptionRead;
        }
        set => SetReferenceObject<ICustomFamilyDescription, IReadOnlyCustomFamilyDescription>(Data.CustomFamilyDescription, value);
    }

    protected override void SetFamilyDescription(IReadOnlyCustomFamilyDescription familyDescription)
    {
        Guard
            .ThrowIf
            .Argument
            .IsNull(familyDescription);

        CustomFamilyDescription = familyDescription;
    }

    public override IFamilyDescription FamilyDescription =>
        CustomFamilyDescription;

    /// <summary>
    /// Maps each field id to an integer position. The setter rejects a null dictionary but does not
    /// check its keys against the description.
    /// </summary>
    public override IReadOnlyDictionary<DataValueFieldId, int> PropertiesOrder
    {
        get => GetValue<IReadOnlyDictionary<DataValueFieldId, int>>(Data.PropertiesOrder);
        set
        {
            Guard
                .ThrowIf
                .Argument
                .IsNull(value);

            SetValue(Data.PropertiesOrder, value);
        }
    }

    /// <summary>
    /// The connection builds the requested facade type around this family.
    /// </summary>
    public override TFacade As<TFacade>() => ConnectionDataAccess.GetFamilyFacade<TFacade>(this);

    public IReadOnlyCustomFamily AsReadOnly() => this;
}
