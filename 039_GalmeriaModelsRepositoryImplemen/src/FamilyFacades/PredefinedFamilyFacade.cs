using Galmeria.ModelsRepository.DataProvider;
using Galmeria.ModelsRepository.Families;
using Galmeria.ModelsRepository.PredefinedFamilies;
using Guard;

namespace Galmeria.ModelsRepository.Implementation.FamilyFacades
{
	/// <summary>
	/// The implementation of the publicly visible root object of the predefined family.
	/// </summary>
	public abstract class PredefinedFamilyFacade : IPredefinedFamilyFacade
	{
		/// <summary>
		/// Creates new instance of <see cref="PredefinedFamilyFacade"/>.
		/// </summary>
		/// <param name="family">
		/// The family the object is created for
		/// </param>
		protected PredefinedFamilyFacade(IReadOnlyFamily family)
		{
			// The family is not kept; only its id is copied, so the facade holds no reference to
			// the family object after construction.
			Guard.ThrowIf.Argument.IsNull(family, nameof(family));

			FamilyId = family.Id;
		}

		/// <inheritdoc/>
		public FamilyId FamilyId { get; }
	}
}
