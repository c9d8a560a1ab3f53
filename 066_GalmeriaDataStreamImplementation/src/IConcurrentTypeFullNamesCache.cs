/*
 * Maps full type-name strings to Type objects; when TryGetValue returns false, type may be null.
 */
using System;
using System.Diagnostics.CodeAnalysis;

namespace Galmeria.DataStream.Implementation;

interface IConcurrentTypeFullNamesCache
{
	bool TryGetValue(string fullTypeName, [MaybeNullWhen(false)] out Type type);

	void TryAdd(string fullTypeName, Type type);
}
