/*
 * Reflection helpers for enum types: counting a type's declared names, and reading an attribute
 * from the field whose name matches a value.
 */
using JetBrains.Annotations;

namespace Galmeria.Extensions;

[PublicAPI]
public static class EnumExtensions
{
	[Pure]
	public static int Size<T>() where T : struct, Enum
	{
		return Enum.GetNames(typeof(T)).Length;
	}
	
	[Pure]
	public static T? GetAttributeOrNull<T>(this Enum value) where T : Attribute
	{
		return value.GetType().GetField(value.ToString())
			?.GetCustomAttributes(typeof(T), inherit: false)
			.FirstOrDefault() as T;
	}
}
