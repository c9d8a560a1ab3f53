/*
 * Builds one per-request registration under the application lifetime for each type the types
 * provider reports as marked with DataEnumAttribute. Each such type gets its own
 * EnumTypeDefinition without a hand-written registration. If no type carries the attribute, the
 * returned list is empty.
 */
using Galmeria.Container;
using Galmeria.Container.Registration;
using Galmeria.Core.Container;
using Galmeria.Core.Container.Attributes;
using Galmeria.Core.Container.LifetimeScopes;
using Galmeria.DataEnum;
using Galmeria.ModelsRepository.DataProvider.TypeDefinitions;

namespace Galmeria.ModelsRepository.DataProvider;

[CustomRegistrator]
// ReSharper disable once UnusedType.Global    Type used implicitly by DI
internal sealed class EnumTypeDefinitionRegistrator : ICustomRegistrator<IApplicationLifetimeTag>
{
    public IReadOnlyList<IRegistration<IApplicationLifetimeTag>> GetRegistrations(IGalmeriaTypesProvider typesProvider)
    {
        Guard.ThrowIf.Argument.IsNull(typesProvider, nameof(typesProvider));

        var registrations = new List<IRegistration<IApplicationLifetimeTag>>();
        Type[] enumTypes = typesProvider.TypesWithAttribute<DataEnumAttribute>()
                                        .ToArray();
        
        foreach (Type enumType in enumTypes)
        {
            var registration = new PerRequestRegistration<IApplicationLifetimeTag>(
                typeof(EnumTypeDefinition<>).MakeGenericType(enumType));

            registrations.Add(registration);
        }

        return registrations;
    }
}
