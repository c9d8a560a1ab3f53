/*
 * Identifies a transient reference-collection field by its string id. Equality, hashing and both
 * operators all compare that string ordinally, so two instances built from the same text act as
 * the same key in a dictionary or set. Case matters: "Refs" and "refs" are different ids.
 */
using System;
using System.ComponentModel;

using Guard;

#nullable enable

namespace Galmeria.ModelsRepository.DataProvider
{
	/// <summary>
	/// Тип идентификатора транзитивного поля коллекции ссылок.
	/// </summary>
	public sealed class TransientReferenceCollectionFieldId : TransientDataFieldId, IEquatable<TransientReferenceCollectionFieldId>
	{
		/// <summary>
		/// Конструктор.
		/// </summary>
		public TransientReferenceCollectionFieldId([Localizable(false)] string fieldId)
			: base(fieldId)
		{
			Guard.ThrowIf.Argument.IsNull(fieldId);
		}

		/// <summary>
		/// If either side is null, reference equality decides: null == null is true, and null == an
		/// instance is false. Otherwise the two field strings are compared ordinally, as Equals
		/// does.
		/// </summary>
		public static bool operator ==(TransientReferenceCollectionFieldId? left, TransientReferenceCollectionFieldId? right) =>
			left is not null && right is not null
				? string.Equals(left.FieldId, right.FieldId, StringComparison.Ordinal)
				: ReferenceEquals(left, right);

		public static bool operator !=(TransientReferenceCollectionFieldId? left, TransientReferenceCollectionFieldId? right) =>
			!(left == right);

		/// <inheritdoc/>
		public bool Equals(TransientReferenceCollectionFieldId? other) =>
			other is not null && string.Equals(FieldId, other.FieldId, StringComparison.Ordinal);

		/// <inheritdoc/>
		public override bool Equals(object? obj) =>
			obj is not null
			&& obj is TransientReferenceCollectionFieldId fieldId
			&& Equals(fieldId);

		/// <inheritdoc/>
		public override int GetHashCode() =>
			FieldId.GetHashCode(StringComparison.Ordinal);
	}
}
