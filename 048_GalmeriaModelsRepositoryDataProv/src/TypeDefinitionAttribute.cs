using System;

namespace Galmeria.ModelsRepository.DataProvider
{
	/// <summary>
	/// Атрибут обозначающий, что данный класс является определением типа данных.
	/// </summary>
	[AttributeUsage(AttributeTargets.Class, Inherited = false)]
	public sealed class TypeDefinitionAttribute : Attribute
	{
		/// <summary>
		/// Not inherited, so each type definition class must carry this attribute itself to be
		/// registered.
		/// </summary>
		public TypeDefinitionAttribute()
		{
		}
	}
}
