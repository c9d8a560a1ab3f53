/*
 * Builds a new ModelState for a given model id, giving every instance the same data schema and
 * field factory that this factory received.
 */
using Galmeria.Core.Container.Attributes;
using Galmeria.Core.Container.ProjectScope;
using Galmeria.ModelsRepository.DataProvider;
using Galmeria.ModelsRepository.DataProvider.Fields;
using Guard;

namespace Galmeria.Collaboration.Core.State
{
	[InstancePerRequest(typeof(IDataProviderLifetimeTag))]
	internal sealed class ModelStateFactory : IModelStateFactory
	{
		private readonly IFieldFactory _fieldFactory;
		private readonly IConcurrentRepositoryDataSchema _dataSchema;

		public ModelStateFactory(IConcurrentRepositoryDataSchema dataSchema, IFieldFactory fieldFactory)
		{
			ThrowIf.Argument.IsNull(dataSchema, nameof(dataSchema));
			ThrowIf.Argument.IsNull(fieldFactory, nameof(fieldFactory));
			_dataSchema = dataSchema;
			_fieldFactory = fieldFactory;
		}

		/// <summary>
		/// Each call returns a separate, empty state; nothing is cached, so two calls with the same
		/// id give two independent states.
		/// </summary>
		public ModelState Create(ModelId modelId) => new(modelId, _dataSchema, _fieldFactory);
	}
}
