/*
 * The two connection kinds, one per ConnectionSpecifier factory method.
 */
namespace Galmeria.ModelsRepository.DataProvider.ConnectionSpecifiers
{
	public enum ConnectionType
	{
		Read,
		Write
	}
}
