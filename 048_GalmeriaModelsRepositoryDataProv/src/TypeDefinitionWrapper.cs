using Galmeria.ModelsRepository.DataProvider.TypesConverters.Serialization;

namespace Galmeria.ModelsRepository.DataProvider
{
	public interface ITypeDefinitionGenerator
	{
		ITypeDefinition CreateTypeDefinition<TItem, TItemDto>(ITypeDefinition typeDefinition);
	}

	public interface IAggregatingTypeDefinitionGenerator
	{
		ITypeDefinition CreateTypeDefinition(IConcurrentCustomTypeSerializer customTypeSerializer);
	}

	/// <summary>
	/// A wrapped definition is produced on demand by the generator the caller passes in, using its
	/// item and transfer types.
	/// </summary>
	interface ITypeDefinitionWrapper
	{
		ITypeDefinition GenerateTypeDefinition(ITypeDefinitionGenerator generator);
	}
}
