/*
 * Electrical system kinds with explicit values that are not contiguous; UndefinedSystemType is 0,
 * the default.
 */
namespace Galmeria.RBim.RPlatform.Types.Electricity
{
	public enum ElectricalSystemType
	{
		UndefinedSystemType,
		Data = 5,
		PowerCircuit = 6,
		Telephone = 9,
		Security = 10,
		FireAlarm = 11,
		NurseCall = 12,
		Controls = 13,
		Communication = 14,
		PowerBalanced = 30,
		PowerUnBalanced = 31
	}
}
