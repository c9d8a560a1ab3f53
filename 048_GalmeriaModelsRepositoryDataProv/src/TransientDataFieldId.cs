using JetBrains.Annotations;

using Guard;

namespace Galmeria.ModelsRepository.DataProvider
{
	/// <summary>
	/// Базовый тип идентификатора поля бистросохраняемых данных экземпляра.
	/// </summary>
	public abstract class TransientDataFieldId
	{
		/// <summary>
		/// Идентификатор поля.
		/// </summary>
		[NotNull]
		protected readonly string FieldId;

		/// <summary>
		/// A null field id is rejected; the value is kept unchanged for conversion and ToString.
		/// </summary>
		protected TransientDataFieldId([NotNull] string fieldId)
		{
			Guard.ThrowIf.Argument.IsNull(fieldId);
			FieldId = fieldId;
		}

		/// <summary>
		/// Explicit conversion to the raw field id; a null argument throws instead of yielding
		/// null.
		/// </summary>
		public static explicit operator string([NotNull] TransientDataFieldId fieldId)
		{
			Guard.ThrowIf.Argument.IsNull(fieldId);
			return fieldId.FieldId;
		}

		public override string ToString()
		{
			return FieldId;
		}
	}
}
