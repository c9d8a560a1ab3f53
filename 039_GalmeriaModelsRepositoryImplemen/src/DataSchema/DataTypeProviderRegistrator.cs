/*
 * Registers one provider in the application lifetime scope, built from the types that the types
 * provider reports as carrying DataTypeAttribute.
 */
using Galmeria.Container;
using Galmeria.Container.Registration;
using Galmeria.Core.Container;
using Galmeria.Core.Container.Attributes;
using Galmeria.Core.Container.LifetimeScopes;
using Galmeria.Collections.WriteProtected.Constant.List;

namespace Galmeria.ModelsRepository.Implementation.DataSchema;

/// <summary>Регистратор <see cref="IConcurrentDataTypeProvider{T}"/></summary>
[CustomRegistrator]
internal sealed class DataTypeProviderRegistrator : ICustomRegistrator<IApplicationLifetimeTag>
{
	/// <inheritdoc />
	public IReadOnlyList<IRegistration<IApplicationLifetimeTag>> GetRegistrations(IGalmeriaTypesProvider typesProvider)
	{
		Guard.ThrowIf.Argument.IsNull(typesProvider, nameof(typesProvider));
		
		// The query result becomes a ConstantList because the provider constructor requires an
		// initialized one, and the provider is registered as a ready instance.
		var provider = new ConcurrentDataTypeProvider(typesProvider.TypesWithAttribute<DataTypeAttribute>().ToConstantList());
		return [new InstanceRegistration<IApplicationLifetimeTag>(provider)];
	}
}
