/*
 * Link kinds for buses, interfaces and power, with explicit values 0, 5 and 6, so 1 to 4 name no
 * member.
 */
namespace Galmeria.OPS
{
	using System;

    using Galmeria.Reflection;

	[Galmeria.Reflection.Enum(
		OpsLinkTypeEnum.BUS,		"Шлейф",
		OpsLinkTypeEnum.INTERFACE,"Интерфейс",
		OpsLinkTypeEnum.POWER,	"Электропитание")]
	public enum OpsLinkTypeEnum
	{
		BUS = 0,
        INTERFACE = 5,
		POWER = 6
	}
}
