/*
 * A sealed repository root object for configuration data, tagged with the data type name
 * "Configuration". Its constructor passes the id, connection access and typed descriptor to the
 * base class, then rejects null for the last two.
 */
using Galmeria.ModelsRepository.Connection;
using Galmeria.ModelsRepository.DataProvider;
using Galmeria.ModelsRepository.DataProviderAccess;
using Galmeria.ModelsRepository.Objects;
using Galmeria.ModelsRepository.Objects.Implementation;
using Galmeria.ModelsRepository.Products;

using Guard;

namespace Galmeria.ModelsRepository.Objects.Implementation.Products {
	/// <summary>
	/// Конфигурация модели.
	/// </summary>
	[DataType ("Configuration")]
	public sealed class Configuration : RepositoryRootObject<ConfigurationData>, IConfiguration, IReadOnlyConfiguration {

		public Configuration (
			InstanceId										id,
			IRepositoryConnectionDataAccess					connectionDataAccess,
			IDataDescriptor<
				Configuration,
				ConfigurationData,
				IConfiguration,
				IReadOnlyConfiguration
			>												dataDescriptor
			) : base (id, connectionDataAccess, dataDescriptor) {

			// These checks run only after the base constructor has already received both
			// arguments.
			ThrowIf.Argument.IsNull (dataDescriptor, nameof (dataDescriptor));
			ThrowIf.Argument.IsNull (connectionDataAccess, nameof(connectionDataAccess));
		}
	}
}
