/*
 * Enums for the side of a box link contact, cable routing with or without return, and whether a
 * device is picked from the plan or from a list. Each carries a Reflection.Enum attribute that
 * pairs every member with Russian text, and values follow declaration order.
 */
using System;
using Galmeria.Reflection;
using Galmeria.OPS;

namespace Galmeria.OPS.Box
{
	[Galmeria.Reflection.Enum(
		OpsBoxLinkContactSide.A, "A",
		OpsBoxLinkContactSide.B, "B")]
	public enum OpsBoxLinkContactSide
	{
		A,
		B,
	}

	[Galmeria.Reflection.Enum(
		OpsBoxCableRoutingEnum.WITHOUT_RETURN, "Без возврата",
		OpsBoxCableRoutingEnum.SAME_CABLE_RETURN, "Возврат в одном кабеле",
		OpsBoxCableRoutingEnum.DIFFERENT_CABLE_RETURN, "Возврат в разных кабелях",
		OpsBoxCableRoutingEnum.RETURN_CABLE, "Возврат кабеля")]
	public enum OpsBoxCableRoutingEnum
	{
		WITHOUT_RETURN,
		SAME_CABLE_RETURN,
		DIFFERENT_CABLE_RETURN,
		RETURN_CABLE
	}
	
	[Galmeria.Reflection.Enum(
		OpsDeviceSelectionTypeEnum.PLAN, "Выбор объекта с плана",
		OpsDeviceSelectionTypeEnum.LIST, "Выбор объекта со списка")]
	public enum OpsDeviceSelectionTypeEnum
	{
		PLAN,
		LIST
	}
	
}
