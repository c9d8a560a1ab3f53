/*
 * Holds one family identifier as a compile-time constant, in the braced GUID form used by the
 * PredefinedFamily attributes.
 */
namespace Galmeria.ModelsRepository.BasicData
{
	public static class PrototypeFamilyExt
	{
		public const string FamilyId = "{114FADBE-0ECA-4CE3-A3E8-5F4C1D4F4265}";
	}
}
