using System;

namespace Galmeria.ModelsRepository.DataProvider
{
	/// <summary>
	/// Атрибут обозначающий, что данный класс является генератором определений типов данных.
	/// </summary>
	[AttributeUsage(AttributeTargets.Class, Inherited = false)]
	public sealed class TypeDefinitionGeneratorAttribute : Attribute
	{
		/// <summary>
		/// Not inherited: every generator class needs its own attribute to be picked up by
		/// registration.
		/// </summary>
		public TypeDefinitionGeneratorAttribute()
		{
		}
	}
}
