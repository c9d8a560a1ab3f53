/*
 * Executive device kinds and trace routing methods, each member paired with Russian text by
 * Reflection.Enum. Values are implicit and follow declaration order, not attribute order.
 */
using System;
using Galmeria.Reflection;

namespace Galmeria.OPS
{
	[Reflection.Enum(
		OpsExecutiveDeviceTypeEnum.TURNSTILE,					"Турникет",
		OpsExecutiveDeviceTypeEnum.BARRIER,					"Шлагбаум",
		OpsExecutiveDeviceTypeEnum.ELECTRICAL_LOCK,			"Замок",
		OpsExecutiveDeviceTypeEnum.LIFT_SINKING_DEVICE,		"Механизм опускания лифтов",
		OpsExecutiveDeviceTypeEnum.WATER_OR_GAS_SUPPLY_DEVICE,"Механизм подачи воды и газа при пожаре",
		OpsExecutiveDeviceTypeEnum.VALVE,						"Клапан дымоудаления",
		OpsExecutiveDeviceTypeEnum.VALVE_FIRESTOP,			"Клапан огнезадерживающий",
		OpsExecutiveDeviceTypeEnum.VALVE_BACK,				"Клапан обратный",
		OpsExecutiveDeviceTypeEnum.DRIVE,						"Привод",
		OpsExecutiveDeviceTypeEnum.OTHER, "Пользовательский тип")]
	public enum OpsExecutiveDeviceTypeEnum
	{
		TURNSTILE,
		BARRIER,
		ELECTRICAL_LOCK,
		LIFT_SINKING_DEVICE,
		WATER_OR_GAS_SUPPLY_DEVICE,
		/// <summary>
		/// OTHER is 5 and sits before VALVE, so VALVE through DRIVE are 6 to 9; adding a member
		/// above them shifts those numbers.
		/// </summary>
		OTHER,
		VALVE,
		VALVE_FIRESTOP,
		VALVE_BACK,
		DRIVE
	}

	[Reflection.Enum(
		TraceRoutingMethodEnum.Precise, "Точный",
		TraceRoutingMethodEnum.Estimation, "Оценочный")]
	public enum TraceRoutingMethodEnum
	{
		Precise,
		Estimation
	}

}
