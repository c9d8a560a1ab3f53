using System;

namespace Galmeria.ModelsRepository.DataProvider
{
	/// <summary>
	/// Marks an <see cref="IAggregatingTypeDefinitionGenerator"/>: a generator whose type definition needs
	/// the custom type serializer built over all the other type definitions.
	/// </summary>
	[AttributeUsage(AttributeTargets.Class, Inherited = false)]
	public sealed class AggregatingTypeDefinitionGeneratorAttribute : Attribute
	{
		public AggregatingTypeDefinitionGeneratorAttribute()
		{
		}
	}
}
