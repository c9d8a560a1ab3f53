/*
 * Extension methods on the concurrent family facade schema that turn a facade type into
 * identifiers. The generic transient-id overload passes typeof(TFamily) to the Type overload. That
 * overload looks up the predefined family description and asks the schema for the transient id of
 * that description. GetFamilyDescriptionId chooses its lookup by which marker interface the type
 * implements.
 */
namespace Galmeria.ModelsRepository.PredefinedFamilies;

public static class FamilyFacadeSchemaExtensions
{
    public static RepositoryObjectId GetPredefinedTransientFamilyId<TFamily>(
        this IConcurrentFamilyFacadeSchema schema)
        where TFamily : class, IPredefinedFamilyFacade, ISingleFamilyFacade
    {
        Guard.ThrowIf.Argument.IsNull(schema, nameof(schema));
        return schema.GetPredefinedTransientFamilyId(typeof(TFamily));
    }

    public static RepositoryObjectId GetPredefinedTransientFamilyId(
        this IConcurrentFamilyFacadeSchema schema, Type familyType)
    {
        // Both arguments are checked before any schema call, so a null is reported as an argument
        // error rather than failing inside the lookup.
        Guard.ThrowIf.Argument.IsNull(familyType, nameof(familyType));
        Guard.ThrowIf.Argument.IsNull(schema, nameof(schema));
        var description = schema.GetPredefinedFamilyDescription(familyType);
        return schema.GetPredefinedTransientFamilyId(description);
    }

    public static FamilyFacadeId? GetFamilyDescriptionId(
        this IConcurrentFamilyFacadeSchema schema, Type familyType)
    {
        Guard.ThrowIf.Argument.IsNull(familyType, nameof(familyType));
        Guard.ThrowIf.Argument.IsNull(schema, nameof(schema));

        FamilyFacadeId? result = null;
        // The predefined test comes first, so a type implementing both interfaces resolves through
        // its predefined description. A type implementing neither interface gets null back rather
        // than an exception.
        if (familyType.IsAssignableTo(typeof(IPredefinedFamilyFacade)))
        {
            result = schema.GetPredefinedFamilyDescription(familyType).FacadeId;
        }
        else if (familyType.IsAssignableTo(typeof(ICustomFamilyFacade)))
        {
            result = schema.GetCustomFamilyDescriptionId(familyType);
        }

        return result;
    }
}
