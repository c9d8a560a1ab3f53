using System;
using System.Collections.Generic;
using System.Collections.Immutable;
using System.ComponentModel;
using System.Linq;

using Guard;

#nullable enable

namespace Galmeria.ModelsRepository.DataProvider
{
	/// <summary>
	/// Структура описывающая идентификатор определения типа данных.
	/// </summary>
	public sealed class TypeDefinitionId : IEquatable<TypeDefinitionId>
	{
		/// <summary>
		/// Ordered list of GUIDs; order matters for equality and hashing, so Combine(a, b) differs
		/// from Combine(b, a).
		/// </summary>
		private readonly ImmutableArray<Guid> _typeDefinitionIds;

		public TypeDefinitionId(Guid typeDefinitionId)
		{
			_typeDefinitionIds = ImmutableArray.Create(typeDefinitionId);
		}

		internal TypeDefinitionId(IEnumerable<Guid> typeDefinitionIds)
		{
			Guard.ThrowIf.Argument.IsNull(typeDefinitionIds);
			_typeDefinitionIds = typeDefinitionIds.ToImmutableArray();
		}

		private TypeDefinitionId(ImmutableArray<Guid> typeDefinitionIds)
		{
			_typeDefinitionIds = typeDefinitionIds;
		}

		/// <summary>
		/// Метод объединяющий два идентификатора определения типа данных.
		/// </summary>
		/// <param name="next">Следующий идентификатор определения типа данных.</param>
		/// <returns>Новый объект идентификатора определения типа данных.</returns>
		public TypeDefinitionId Combine(TypeDefinitionId next)
		{
			Guard.ThrowIf.Argument.IsNull(next);

			// Appends next after this id's GUIDs into a new instance; both inputs stay unchanged.
			// Example: [g1] combined with [g2, g3] gives [g1, g2, g3].
			return new TypeDefinitionId(_typeDefinitionIds.AddRange(next._typeDefinitionIds));
		}

		/// <summary>
		/// Метод преобразующий объект идентификатора определения типа данных в объект представленный
		/// набором GUID представляющих собой идентификатор определения типа данных.
		/// </summary>
		/// <returns>Объект содержащий используемый идентификатор определения типа данных.</returns>
		internal IReadOnlyList<Guid> ToGuids()
		{
			return _typeDefinitionIds;
		}

		/// <inheritdoc/>
		public bool Equals(TypeDefinitionId? other)
		{
			// Element-wise ordered comparison; ids with the same GUIDs in a different order are
			// not equal.
			return other is not null && other._typeDefinitionIds.SequenceEqual(_typeDefinitionIds);
		}

		/// <inheritdoc/>
		[System.Diagnostics.CodeAnalysis.SuppressMessage("Design", "CA1062:Validate arguments of public methods", Justification = "<Pending>")]
		public override bool Equals(object? obj)
		{
			if (obj is null)
			{
				return false;
			}

			if (ReferenceEquals(this, obj))
			{
				return true;
			}

			return obj is TypeDefinitionId typeDefinitionId && Equals(typeDefinitionId);
		}

		/// <inheritdoc/>
		public override int GetHashCode()
		{
			// Order-sensitive hash matching the ordered equality. Example with hashes h1, h2:
			// (0*31 + h1)*31 + h2. Overflow wraps silently in the default unchecked context.
			return _typeDefinitionIds.Aggregate(0, (result, id) => result * 31 + id.GetHashCode());
		}

		[Localizable(false)]
		public override string ToString()
		{
			return "TypeDefinitionId(" + string.Join(", ", _typeDefinitionIds) + ")";
		}

		public static bool operator ==(TypeDefinitionId? left, TypeDefinitionId? right) =>
			left is not null && right is not null
				? left.Equals(right)
				: ReferenceEquals(left, right);

		public static bool operator !=(TypeDefinitionId? left, TypeDefinitionId? right) =>
			!(left == right);
	}
}
