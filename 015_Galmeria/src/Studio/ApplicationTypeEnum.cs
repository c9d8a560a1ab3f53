/*
 * Numbers the application kinds from 1 to 28 with no gaps. Electrica through SPDS each carry an
 * EnumValueAttribute with a display label; the later members carry none.
 */
namespace Galmeria.Studio
{
	/// <summary>
	/// Each value is set explicitly, so its integer stays fixed if members are reordered. A new
	/// member needs an unused number, because two names on one number would compare equal.
	/// </summary>
	public enum ApplicationTypeEnum
	{
		[Galmeria.Reflection.EnumValueAttribute("Электрика")]
		Electrica = 1,
		[Galmeria.Reflection.EnumValueAttribute("СКС")]
		SCS = 2,
		[Galmeria.Reflection.EnumValueAttribute("ОПС")]
		OPS = 3,
		[Galmeria.Reflection.EnumValueAttribute("ВК")]
		WaterSupply = 4,
		[Galmeria.Reflection.EnumValueAttribute("Heating")]
		Heating = 5,
		[Galmeria.Reflection.EnumValueAttribute("УУТ")]
		UUT = 6,
		[Galmeria.Reflection.EnumValueAttribute("Кабельные системы")]
		WireSystems = 7,
		[Galmeria.Reflection.EnumValueAttribute("Дороги")]
		Road = 8,
		[Galmeria.Reflection.EnumValueAttribute("Без приложения")]
		Native = 9,
		[Galmeria.Reflection.EnumValueAttribute("Конструктор КНС")]
		SewerageConstructor = 10,
		[Galmeria.Reflection.EnumValueAttribute("СПДС")]
		SPDS = 11,
		// Variants of the other product lines that 014 compares against; no start here sets them.
		SCSNew = 12,
		PACCC = 13,
		Engineer_Schemas_Gener = 14,
		Power = 15,
		Client = 16,
		House = 17,
		Cable = 18,
		Scs2Viewer = 19,
		Scs2ClientConnection = 20,
		Acad = 21,
		MAGISTRAL = 22,
		PCPS = 23,
		MECHANICAL = 24,
		ProServer = 25,
		CAE = 26,
		TransAM = 27,
		// The OPS/SCS catalogue database editor (028).
		ScsDataBaseEditor = 28
	}
}
