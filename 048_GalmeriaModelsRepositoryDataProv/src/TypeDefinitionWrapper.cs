/*
 * Bridges runtime Type values to generic calls. TypeDefinitionWrapper.Create uses reflection to
 * build a TypeDefinitionWrapper<TItem, TItemDto> from a definition's ValueType and its converter's
 * DtoType. GenerateTypeDefinition then calls the generator's generic CreateTypeDefinition with
 * those two type arguments. Callers that hold only an ITypeDefinition can therefore reach generic
 * generator code.
 */
using Galmeria.ModelsRepository.DataProvider.TypesConverters.Serialization;

namespace Galmeria.ModelsRepository.DataProvider
{
	/// <summary>
	/// Receives the value type and DTO type as generic arguments, which TypeDefinitionWrapper
	/// supplies from runtime types.
	/// </summary>
	public interface ITypeDefinitionGenerator
	{
		ITypeDefinition CreateTypeDefinition<TItem, TItemDto>(ITypeDefinition typeDefinition);
	}

	public interface IAggregatingTypeDefinitionGenerator
	{
		ITypeDefinition CreateTypeDefinition(IConcurrentCustomTypeSerializer customTypeSerializer);
	}

	/// <summary>
	/// Lets callers invoke the closed generic wrapper without knowing its type arguments.
	/// </summary>
	interface ITypeDefinitionWrapper
	{
		ITypeDefinition GenerateTypeDefinition(ITypeDefinitionGenerator generator);
	}
}

namespace Galmeria.ModelsRepository.DataProvider
{
	/// <summary>
	/// Closes the generators' generic method over a definition's value type and DTO type.
	/// </summary>
	internal sealed class TypeDefinitionWrapper<TItem, TItemDto> : ITypeDefinitionWrapper
	{
		/// <summary>
		/// Passed unchanged to the generator on every GenerateTypeDefinition call.
		/// </summary>
		private readonly ITypeDefinition _typeDefinition;

		public TypeDefinitionWrapper(ITypeDefinition typeDefinition)
		{
			_typeDefinition = typeDefinition;
		}

		public ITypeDefinition GenerateTypeDefinition(ITypeDefinitionGenerator generator)
		{
			Guard.ThrowIf.Argument.IsNull(generator);

			return generator.CreateTypeDefinition<TItem, TItemDto>(_typeDefinition);
		}
	}

	internal static class TypeDefinitionWrapper
	{
		/// <summary>
		/// The definition must have a DTO converter: its DTO type is the second type argument.
		/// </summary>
		public static ITypeDefinitionWrapper Create(ITypeDefinition typeDefinition)
		{
			Guard.ThrowIf.Argument.IsNull(typeDefinition);
			// This check must come before the DtoConverter.DtoType read below.
			Guard.ThrowIf.Argument.IsNull(typeDefinition.DtoConverter);

			// For a definition whose ValueType is int and whose converter's DtoType is string,
			// this yields TypeDefinitionWrapper<int, string>.
			var wrapperType = typeof(TypeDefinitionWrapper<,>).MakeGenericType(typeDefinition.ValueType, typeDefinition.DtoConverter.DtoType);
			// Activator passes typeDefinition to the single constructor. The cast holds because
			// every closed TypeDefinitionWrapper<,> implements ITypeDefinitionWrapper, and the !
			// silences the nullable warning on CreateInstance's result.
			return (ITypeDefinitionWrapper)Activator.CreateInstance(wrapperType, typeDefinition)!;
		}
	}
}
