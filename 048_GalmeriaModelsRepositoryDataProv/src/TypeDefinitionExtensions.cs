using Guard;

namespace Galmeria.ModelsRepository.DataProvider
{
	/// <summary>
	/// Методы расширения для определения данных.
	/// </summary>
	public static class TypeDefinitionExtensions
	{
		/// <summary>
		/// Метод позволяющий получить экземпляр объекта данных по умолчанию с его значениями полей по умолчанию.
		/// </summary>
		/// <param name="typeDefinition">Экземпляр типа определения типа данных.</param>
		/// <returns>Экземпляр объекта данных по умолчанию с его значениями полей по умолчанию.</returns>
		public static object GetDefaultValue(this ITypeDefinition typeDefinition)
		{
			// Default value is taken from a freshly created field, so each call yields the field's
			// own initial value.
			Guard.ThrowIf.Argument.IsNull(typeDefinition);

			return typeDefinition.CreateField().GetValue();
		}
	}
}
