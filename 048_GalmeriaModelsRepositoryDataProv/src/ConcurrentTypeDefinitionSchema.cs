using System.Diagnostics.CodeAnalysis;
using Galmeria.Collections.WriteProtected.Constant.List;
using Galmeria.Core.Container.Attributes;
using Galmeria.Core.Container.LifetimeScopes;
using Galmeria.ModelsRepository.DataProvider.TypesConverters.Serialization;

namespace Galmeria.ModelsRepository.DataProvider
{
	/// <summary>
	/// The type definitions of the repository: the given ones, then what every generator makes of each
	/// of them that has a DTO converter (lists, sets, dictionaries, evaluable values ...), then the
	/// definitions of the aggregating generators, which get a custom type serializer over all the others.
	/// </summary>
	[InstancePerMatchingLifetimeScope(typeof(IApplicationLifetimeTag))]
	public sealed class ConcurrentTypeDefinitionSchema : IConcurrentTypeDefinitionSchema
	{
		private readonly Dictionary<TypeDefinitionId, ITypeDefinition> _byId = new();
		private readonly Dictionary<Type, ITypeDefinition> _byValueType = new();

		public ConcurrentTypeDefinitionSchema(
			IEnumerable<ITypeDefinition> typeDefinitions,
			IEnumerable<ITypeDefinitionGenerator> typeDefinitionGenerators,
			IEnumerable<IAggregatingTypeDefinitionGenerator> aggregatingTypeDefinitionGenerators,
			IConcurrentCustomTypeSerializerFactory customTypeSerializerFactory)
		{
			Guard.ThrowIf.Argument.IsNull(typeDefinitions);
			Guard.ThrowIf.Argument.IsNull(typeDefinitionGenerators);
			Guard.ThrowIf.Argument.IsNull(aggregatingTypeDefinitionGenerators);
			Guard.ThrowIf.Argument.IsNull(customTypeSerializerFactory);

			var baseDefinitions = typeDefinitions.ToList();
			var generators = typeDefinitionGenerators.ToList();
			var definitions = new List<ITypeDefinition>(baseDefinitions);

			foreach (var typeDefinition in baseDefinitions)
			{
				if (typeDefinition.DtoConverter is null)
				{
					continue;
				}

				var wrapper = TypeDefinitionWrapper.Create(typeDefinition);
				var generated = generators.Select(generator => wrapper.GenerateTypeDefinition(generator)).ToList();
				definitions.AddRange(generated);

				// A list property's value is kept as a constant like any other (082's axis points), so
				// each list kind has its constant kind too.
				definitions.AddRange(generated
					.Where(definition => definition.DtoConverter is not null && definition.ValueType.IsGenericType
						&& definition.ValueType.GetGenericTypeDefinition() == typeof(IReadOnlyList<>))
					.SelectMany(list => generators.OfType<TypeDefinitionGenerators.ConstantValueTypeDefinitionGenerator>()
						.Select(generator => TypeDefinitionWrapper.Create(list).GenerateTypeDefinition(generator))));
			}

			var customTypeSerializer = customTypeSerializerFactory.Create(definitions);
			definitions.AddRange(aggregatingTypeDefinitionGenerators.Select(generator => generator.CreateTypeDefinition(customTypeSerializer)));

			foreach (var definition in definitions)
			{
				_byId.Add(definition.TypeDefinitionId, definition);
				_byValueType.Add(definition.ValueType, definition);
			}

			TypeDefinitions = definitions.ToConstantList();
		}

		public ConstantList<ITypeDefinition> TypeDefinitions { get; }

		public ITypeDefinition GetTypeDefinition(TypeDefinitionId typeDefinitionId)
		{
			Guard.ThrowIf.Argument.IsNull(typeDefinitionId);

			return _byId.TryGetValue(typeDefinitionId, out var typeDefinition)
				? typeDefinition
				: throw new KeyNotFoundException($"There is no type definition {typeDefinitionId}");
		}

		public ITypeDefinition GetTypeDefinition(Type type)
		{
			return TryGetTypeDefinition(type, out var typeDefinition)
				? typeDefinition
				: throw new KeyNotFoundException($"There is no type definition for {type.FullName}");
		}

		public bool TryGetTypeDefinition(Type type, [MaybeNullWhen(false)] out ITypeDefinition typeDefinition)
		{
			Guard.ThrowIf.Argument.IsNull(type);

			return _byValueType.TryGetValue(type, out typeDefinition);
		}
	}
}
