using Galmeria.ModelsRepository.DataProvider;
using Galmeria.ModelsRepository.PredefinedFamilies;
using Galmeria.ModelsRepository.Implementation.Resources;

namespace Galmeria.ModelsRepository.Implementation.FamilyFacades
{
	/// <summary>
	/// Represents a dummy facade that implements the <see cref="IPredefinedFamilyFacade"/> interface for cases
	/// when materials have the correct structure, but the facade type is unknown.
	/// It has the minimum functionality required to work with materials in a family list of such facades.
	/// </summary>
	/// <remarks>
	/// This class used for initializing a list of unknown facades when families are being initialized.
	/// </remarks>
	internal sealed class UnknownPredefinedFamilyFacade : IMultipleFamilyFacade
	{
		/// <summary>
		/// Initializes a new instance of the <see cref="UnknownPredefinedFamilyFacade"/> class.
		/// </summary>
		/// <param name="familyId">
		/// An identifier of the family.
		/// </param>
		public UnknownPredefinedFamilyFacade(FamilyId familyId)
		{
			// No checks are made on the id; the facade only carries it along with the localized
			// unknown name.
			FamilyId = familyId;
		}

		/// <inheritdoc/>
		public string Name => Strings.UnknownOption;

		/// <inheritdoc/>
		public FamilyId FamilyId { get; }
	}
}
