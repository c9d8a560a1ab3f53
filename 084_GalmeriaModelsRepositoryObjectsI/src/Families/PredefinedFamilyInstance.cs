/*
 * Wraps a stored predefined family and turns it into facades, typed wrappers or editable setters.
 * Its data holds only the facade id (in the FamilyId field) and the properties order, both read
 * and written through GetValue and SetValue. The family description is looked up from the
 * connection's family facade schema on every access, using that facade id. Facade and
 * editable-setter requests go to ConnectionDataAccess, passing this instance.
 */
using System.Diagnostics.CodeAnalysis;
using Galmeria.ModelsRepository.Connection;
using Galmeria.ModelsRepository.DataProvider;
using Galmeria.ModelsRepository.Families;
using Galmeria.ModelsRepository.PredefinedFamilies;
using Guard;

namespace Galmeria.ModelsRepository.Objects.Implementation.Families;

[DataType("PredefinedFamilyInstance")]
public sealed class PredefinedFamilyInstance : Family<PredefinedFamilyData, IPredefinedFamilyDescription>, IPredefinedFamily, IReadOnlyPredefinedFamily
{
	#region Public methods

	public PredefinedFamilyInstance(InstanceId id, IRepositoryConnectionDataAccess connectionDataAccess, IDataDescriptor<PredefinedFamilyInstance, PredefinedFamilyData, IPredefinedFamily, IReadOnlyPredefinedFamily> dataDescriptor)
		: base(id, connectionDataAccess, dataDescriptor)
	{
		// These checks run only after the base constructor has already been given the same two
		// arguments.
		ThrowIf.Argument.IsNull(connectionDataAccess);
		ThrowIf.Argument.IsNull(dataDescriptor);
	}

	/// <summary>
	/// Not cached: each read queries the schema with the current FacadeId, so a later
	/// SetFamilyDescription is seen on the next access.
	/// </summary>
	public IPredefinedFamilyDescription PredefinedFamilyDescription => ConnectionDataAccess.FamilyFacadeSchema.GetPredefinedFamilyDescription(FacadeId);

	#endregion
	#region Family implementation

	/// <inheritdoc />
	protected override void SetFamilyDescription(IPredefinedFamilyDescription familyDescription)
	{
		ThrowIf.Argument.IsNull(familyDescription);
		// Only the facade id is persisted; the description object itself is not kept and is
		// rebuilt from this id when read.
		FacadeId = familyDescription.FacadeId;
	}

	/// <inheritdoc />
	public override IFamilyDescription FamilyDescription => PredefinedFamilyDescription;

	/// <inheritdoc />
	public override TFacade As<TFacade>()
		=> ConnectionDataAccess.GetFamilyFacade<TFacade>(this);

	/// <inheritdoc />
	public bool TryCast<TFacade>([MaybeNullWhen(false)] out TFacade facade) where TFacade : class
	{
		// A TFacade that the description's interface type can be assigned to passes this test,
		// such as that interface itself or one of its base interfaces; any other type returns
		// false without calling the connection.
		if (typeof(TFacade).IsAssignableFrom(PredefinedFamilyDescription.IfaceType))
		{
			facade = ConnectionDataAccess.GetFamilyFacade<TFacade>(this);
			return true;
		}

		facade = default(TFacade);
		return false;
	}

	/// <summary>
	/// Explicit implementation, so this read-only wrapper is reached only through an
	/// IReadOnlyPredefinedFamily reference.
	/// </summary>
	ReadOnlyPredefinedFamily<TFacade> IReadOnlyPredefinedFamily.AsPredefined<TFacade>()
		=> new ReadOnlyPredefinedFamily<TFacade>(this);

	#endregion
	#region IPredefinedFamily implementation

	/// <inheritdoc />
	public PredefinedFamily<TFacade> AsPredefined<TFacade>() where TFacade : class, IPredefinedFamilyFacade
		=> new PredefinedFamily<TFacade>(this);

	/// <inheritdoc />
	public IReadOnlyPredefinedFamily AsReadOnly()
		=> this;

	/// <inheritdoc />
	public IFamilyFacadePropertiesSetter<TFacade> AsEditable<TFacade>(bool ignoreLocks) where TFacade : class, IPredefinedFamilyFacade
		=> ConnectionDataAccess.GetFamilyEditableFacade<TFacade>(this, editableFields: null, false, ignoreLocks);

	/// <inheritdoc />
	public IFamilyFacadePropertiesSetter<TFacade> AsTransientEditable<TFacade>() where TFacade : class, IPredefinedFamilyFacade
		=> ConnectionDataAccess.GetFamilyEditableFacade<TFacade>(this, editableFields: null, true, false);

	/// <inheritdoc />
	public IFamilyFacadePropertiesSetter<TFacade> AsPartialEditable<TFacade>(ISet<DataFieldId> editableFields) where TFacade : class, IPredefinedFamilyFacade
		=> ConnectionDataAccess.GetFamilyEditableFacade<TFacade>(this, editableFields, false, false);

	#endregion
	#region Properties

	/// <summary>
	/// Private key linking this instance to its predefined family description; it is written only
	/// through SetFamilyDescription.
	/// </summary>
	private FamilyFacadeId FacadeId
	{
		get => GetValue<FamilyFacadeId>(Data.FamilyId);
		set => SetValue(Data.FamilyId, value);
	}

	/// <inheritdoc />
	public override IReadOnlyDictionary<DataValueFieldId, int> PropertiesOrder
	{
		get => GetValue<IReadOnlyDictionary<DataValueFieldId, int>>(Data.PropertiesOrder);
		set
		{
			// Null is refused here, so this setter never stores a null order.
			ThrowIf.Argument.IsNull(value);
			SetValue(Data.PropertiesOrder, value);
		}
	}

	#endregion
}
