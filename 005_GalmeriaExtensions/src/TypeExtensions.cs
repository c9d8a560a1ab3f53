using System.Collections;
using System.Reflection;
using Guard;
using JetBrains.Annotations;

namespace Galmeria.Extensions;

/// <summary>
/// Reflection helpers for collection, generic, constructor and delegate types.
/// </summary>
[PublicAPI]
public static class TypeExtensions
{
	/// <summary>
	/// True for any type implementing <see cref="IEnumerable"/> (arrays, lists, sets, dictionaries,
	/// non-generic collections) except <see cref="string"/>.
	/// </summary>
	[Pure]
	public static bool IsEnumerableExceptingString(this Type type)
	{
		ThrowIf.Argument.IsNull(type, nameof(type));

		return type != typeof(string) && typeof(IEnumerable).IsAssignableFrom(type);
	}

	/// <summary>
	/// True for <see cref="IEnumerable{T}"/> itself and every type implementing it (string included).
	/// </summary>
	[Pure]
	public static bool IsIEnumerable(this Type type)
	{
		ThrowIf.Argument.IsNull(type, nameof(type));

		return FindGenericEnumerable(type) != null;
	}

	/// <summary>
	/// The element type: of an array, else the T of the <see cref="IEnumerable{T}"/> the type is or implements.
	/// </summary>
	[Pure]
	public static Type GetCollectionSubType(this Type type)
	{
		ThrowIf.Argument.IsNull(type, nameof(type));

		if (type.IsArray)
			return type.GetElementType()!;

		Type? enumerable = FindGenericEnumerable(type);
		if (enumerable == null)
			throw new ArgumentException($"{type} is not an IEnumerable<T>", nameof(type));

		return enumerable.GetGenericArguments()[0];
	}

	/// <summary>
	/// The return type of the delegate's Invoke method, e.g. IFoo for Func&lt;IFoo&gt;.
	/// </summary>
	[Pure]
	public static Type GetDelegateReturnType(this Type type)
	{
		ThrowIf.Argument.IsNull(type, nameof(type));

		MethodInfo? invoke = type.GetMethod("Invoke");
		if (invoke == null || !typeof(Delegate).IsAssignableFrom(type))
			throw new ArgumentException($"{type} is not a delegate type", nameof(type));

		return invoke.ReturnType;
	}

	/// <summary>
	/// True for a closed (or open) generic type made from the given open generic definition,
	/// e.g. IActivate&lt;Foo&gt; for typeof(IActivate&lt;&gt;).
	/// </summary>
	[Pure]
	public static bool IsEqualsToOpenGeneric(this Type type, Type openGenericType)
	{
		ThrowIf.Argument.IsNull(type, nameof(type));
		ThrowIf.Argument.IsNull(openGenericType, nameof(openGenericType));

		return type.IsGenericType && type.GetGenericTypeDefinition() == openGenericType;
	}

	/// <summary>
	/// True for <see cref="List{T}"/> of any T.
	/// </summary>
	[Pure]
	public static bool IsGenericList(this Type type) =>
		type.IsEqualsToOpenGeneric(typeof(List<>));

	/// <summary>
	/// True when the type has a public instance constructor with exactly these parameter types.
	/// </summary>
	[Pure]
	public static bool HasConstructor(this Type type, Type[] parameterTypes)
	{
		ThrowIf.Argument.IsNull(type, nameof(type));
		ThrowIf.Argument.IsNull(parameterTypes, nameof(parameterTypes));

		return type.GetConstructor(parameterTypes) != null;
	}

	/// <summary>
	/// The parameters of every constructor that the binding flags select, constructor after constructor.
	/// </summary>
	[Pure]
	public static IEnumerable<ParameterInfo> GetParametersFromAllConstructors(this Type type, BindingFlags bindingFlags)
	{
		ThrowIf.Argument.IsNull(type, nameof(type));

		return type.GetConstructors(bindingFlags).SelectMany(constructor => constructor.GetParameters());
	}

	private static Type? FindGenericEnumerable(Type type) =>
		type.IsEqualsToOpenGeneric(typeof(IEnumerable<>))
			? type
			: type.GetInterfaces().FirstOrDefault(i => i.IsEqualsToOpenGeneric(typeof(IEnumerable<>)));
}
