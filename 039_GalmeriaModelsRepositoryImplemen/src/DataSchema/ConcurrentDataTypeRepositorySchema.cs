/*
 * Provides the data-type repository schema by handing the registered data-type provider to the
 * generic base schema, with one instance per matching application-lifetime scope.
 */
using Galmeria.Core.Container.Attributes;
using Galmeria.Core.Container.LifetimeScopes;

namespace Galmeria.ModelsRepository.Implementation.DataSchema;

/// <summary>Паспорт репозитория типов данных</summary>
[InstancePerMatchingLifetimeScope(typeof(IApplicationLifetimeTag))]
internal sealed class ConcurrentDataTypeRepositorySchema: ConcurrentRepositoryDataSchema<DataTypeAttribute>
{
	public ConcurrentDataTypeRepositorySchema(IConcurrentDataTypeProvider<DataTypeAttribute> dataTypeProvider) : base(dataTypeProvider)
	{
		Guard.ThrowIf.Argument.IsNull(dataTypeProvider, nameof(dataTypeProvider));
	}
}
