/*
 * Describes a value type the repository can store: its CLR type, localized name, id, whether
 * custom families may use it, and a factory for a new field. An optional IDtoConverter maps values
 * to and from a DTO type, either untyped or typed.
 */
using System;
using Galmeria.ModelsRepository.DataProvider.Fields;

namespace Galmeria.ModelsRepository.DataProvider
{
	public interface ITypeDefinition
	{
		Type ValueType { get; }

		string LocalizedName { get; }

		/// <summary>
		/// This may be null. TypeDefinitionWrapper.Create throws when it is.
		/// </summary>
		IDtoConverter? DtoConverter { get; }

		TypeDefinitionId TypeDefinitionId { get; }

		bool CanUseInCustomFamilies { get; }

		IDataField CreateField();
	}

	public interface IGenericListTypeDefinition<T> : ITypeDefinition
	{
	}

	public interface IGenericSetTypeDefinition<T> : ITypeDefinition
	{
	}

	public interface ICustomEnumValueTypeDefinition : ITypeDefinition
	{
	}

	public interface IDtoConverter
	{
		object ToDtoDirect(object value);

		object FromDtoDirect(object value);

		Type DtoType { get; }
	}

	public interface IDtoConverter<TValue, TDtoValue> : IDtoConverter
	{
		TDtoValue ToDto(TValue sourceList);

		TValue FromDto(TDtoValue dtoObject);
	}
}
