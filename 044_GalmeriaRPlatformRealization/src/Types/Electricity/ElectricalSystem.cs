using System;
using System.Collections.Generic;
using System.Linq;

using Autodesk.Revit.DB;
using Autodesk.Revit.DB.Electrical;

using Galmeria.RBim.RPlatform.Types.Electricity;
using Galmeria.RPlatform.Realization.Extensions;
using Galmeria.RPlatform.Realization.General;
using Galmeria.ValueObjects.Common;
using Galmeria.ValueObjects.Electricity;
using Galmeria.RBim.RPlatform.General;
using Galmeria.Extensions;
using ElectricalSystemType = Galmeria.RBim.RPlatform.Types.Electricity.ElectricalSystemType;

namespace Galmeria.RPlatform.Realization.Types.Electricity
{
	/// <summary>
	/// Revit специфичная электрическая система
	/// </summary>
	internal sealed class ElectricalSystem : RevitElement, IElectricalSystem
	{
		/// <summary>
		/// Экземпляр системы
		/// </summary>
		private readonly Autodesk.Revit.DB.Electrical.ElectricalSystem _revitSystem;

		/// <summary>
		/// Revit stores electrical power and voltage in internal units scaled by square feet per
		/// square metre, so these values are divided by this factor to get SI. For example, a
		/// stored 1076.39 becomes 100 W.
		/// </summary>
		private const double SquareFeetInSquareMeters = 10.7639;

		/// <summary>
		/// The system is kept as-is and every property reads it live, so values follow later model
		/// changes.
		/// </summary>
		public ElectricalSystem(Autodesk.Revit.DB.Electrical.ElectricalSystem revitSystem) : base(revitSystem)
		{
			_revitSystem = revitSystem;
		}

		/// <summary>
		/// Элементы запитываемые данной системой
		/// </summary>
		public IEnumerable<IRevitFamilyInstance> Elements => _revitSystem.Elements
			.OfType<FamilyInstance>()
			.Select(e => new RevitFamilyInstance(e));

		/// <summary>
		/// Число проводов заземления
		/// </summary>
		public Count GroundConductorsNumber => new Count((uint)_revitSystem.GroundConductorsNumber);

		/// <summary>
		/// Число проводов нейтрали
		/// </summary>
		public Count NeutralConductorsNumber => new Count((uint)_revitSystem.NeutralConductorsNumber);

		/// <summary>
		/// Число проводов фазы
		/// </summary>
		public Count HotConductorsNumber => new Count((uint)_revitSystem.HotConductorsNumber);

		/// <summary>
		/// Число проводов типа Line conductor и также Neutral conductor
		/// </summary>
		public Count RunsNumber => new Count((uint)_revitSystem.RunsNumber);

		/// <summary>
		/// Размеры проводов(из карты сегрегации, на данный момент недоступные Revit аддину)
		/// </summary>
		public string WireSizeString => _revitSystem.WireSizeString;

		/// <summary>
		/// Сбалансированная ли система
		/// </summary>
		public bool BalancedLoad => _revitSystem.BalancedLoad;

		/// <summary>
		/// Коэффициент мощности
		/// </summary>
		public Efficiency PowerFactor => Efficiency.FromParts(_revitSystem.PowerFactor);

		/// <summary>
		/// Падение напряжения
		/// </summary>
		public Voltage VoltageDrop => Voltage.FromVolts(_revitSystem.VoltageDrop / SquareFeetInSquareMeters);

		/// <summary>
		/// Настоящий ток фазы C
		/// </summary>
		public Current TrueCurrentPhaseC => Current.FromAmperes(_revitSystem.TrueCurrentPhaseC);

		/// <summary>
		/// Настоящий ток фазы B
		/// </summary>
		public Current TrueCurrentPhaseB => Current.FromAmperes(_revitSystem.TrueCurrentPhaseB);

		/// <summary>
		/// Настоящий ток фазы A
		/// </summary>
		public Current TrueCurrentPhaseA => Current.FromAmperes(_revitSystem.TrueCurrentPhaseA);


		/// <summary>
		/// Настоящий ток
		/// </summary>
		public Current TrueCurrent => Current.FromAmperes(_revitSystem.TrueCurrent);

		/// <summary>
		/// Настоящая суммарная мощность всех потребителей в фазе C
		/// </summary>
		public Power TrueLoadPhaseC => Power.FromWatts(_revitSystem.TrueLoadPhaseC/SquareFeetInSquareMeters);

		/// <summary>
		/// Настоящая суммарная мощность всех потребителей в фазе B
		/// </summary>
		public Power TrueLoadPhaseB => Power.FromWatts(_revitSystem.TrueLoadPhaseB / SquareFeetInSquareMeters);

		/// <summary>
		/// Настоящая суммарная мощность всех потребителей в фазе A
		/// </summary>
		public Power TrueLoadPhaseA => Power.FromWatts(_revitSystem.TrueLoadPhaseA / SquareFeetInSquareMeters);

		/// <summary>
		/// Настоящая мощность нагрузки мощности
		/// </summary>
		public Power TrueLoad => Power.FromWatts(_revitSystem.TrueLoad / SquareFeetInSquareMeters);

		/// <summary>
		/// Кажущийся ток фазы C
		/// </summary>
		public Current ApparentCurrentPhaseC => Current.FromAmperes(_revitSystem.ApparentCurrentPhaseC);

		/// <summary>
		/// Кажущийся ток фазы B
		/// </summary>
		public Current ApparentCurrentPhaseB => Current.FromAmperes(_revitSystem.ApparentCurrentPhaseB);

		/// <summary>
		/// Кажущийся ток фазы A
		/// </summary>
		public Current ApparentCurrentPhaseA => Current.FromAmperes(_revitSystem.ApparentCurrentPhaseA);

		/// <summary>
		/// Кажущийся ток
		/// </summary>
		public Current ApparentCurrent => Current.FromAmperes(_revitSystem.ApparentCurrent);

		/// <summary>
		/// Кажущаяся мощность нагрузки фазы C
		/// </summary>
		public ApparentPower ApparentLoadPhaseC => ApparentPower.FromVoltAmperes(_revitSystem.ApparentLoadPhaseC / SquareFeetInSquareMeters);

		/// <summary>
		/// Кажущаяся мощность нагрузки фазы B
		/// </summary>
		public ApparentPower ApparentLoadPhaseB => ApparentPower.FromVoltAmperes(_revitSystem.ApparentLoadPhaseB / SquareFeetInSquareMeters);

		/// <summary>
		/// Кажущаяся мощность нагрузки фазы A
		/// </summary>
		public ApparentPower ApparentLoadPhaseA => ApparentPower.FromVoltAmperes(_revitSystem.ApparentLoadPhaseA / SquareFeetInSquareMeters);

		/// <summary>
		/// Кажущаяся мощность нагрузки
		/// </summary>
		public ApparentPower ApparentLoad => ApparentPower.FromVoltAmperes(_revitSystem.ApparentLoad / SquareFeetInSquareMeters);

		/// <summary>
		/// Напряжение
		/// </summary>
		public Voltage Voltage => Voltage.FromVolts(_revitSystem.Voltage / SquareFeetInSquareMeters);

		/// <summary>
		/// Допустимый ток в проводе, например Apparent Current не должен превышать данного значения
		/// </summary>
		public double Rating => _revitSystem.Rating;

		/// <summary>
		/// Вход системы на автомате
		/// </summary>
		public int StartSlot => _revitSystem.StartSlot;

		/// <summary>
		/// Количество полюсов
		/// </summary>
		public Count PolesNumber => new Count((uint)_revitSystem.PolesNumber);

		/// <summary>
		/// Строка классификации нагрузки
		/// </summary>
		public string LoadClassifications => _revitSystem.LoadClassifications;

		/// <summary>
		/// Длина источника питания
		/// </summary>
		public Distance Length => Distance.FromFt(_revitSystem.Length);

		/// <summary>
		/// Тип системы
		/// </summary>
		public ElectricalSystemType SystemType => (ElectricalSystemType)_revitSystem.SystemType;

		/// <summary>
		/// Only the three power-circuit types count as power; any other system type gives false.
		/// </summary>
		public bool IsPower => SystemType == ElectricalSystemType.PowerCircuit
							|| SystemType == ElectricalSystemType.PowerBalanced
							|| SystemType == ElectricalSystemType.PowerUnBalanced;

		/// <summary>
		/// Имя панели энергоснабжения нагрузки
		/// </summary>
		public string PanelName => _revitSystem.PanelName;

		/// <summary>
		/// Наименование нагрузки
		/// </summary>
		public string LoadName => _revitSystem.LoadName;

		/// <summary>
		/// Номер цепи
		/// </summary>
		public string CircuitNumber => _revitSystem.CircuitNumber;

		/// <summary>
		/// Фазы источника питания
		/// </summary>
		public string Phase
		{
			// Letters are appended in fixed order A, B, C for each phase whose apparent current is
			// non-zero. A circuit loaded on phases A and C gives "AC", and a circuit with no
			// current on any phase gives an empty string.
			get
			{
				string phases = string.Empty;

				if (!_revitSystem.ApparentCurrentPhaseA.IsZero())
				{
					phases += "A";
				}

				if (!_revitSystem.ApparentCurrentPhaseB.IsZero())
				{
					phases += "B";
				}

				if (!_revitSystem.ApparentCurrentPhaseC.IsZero())
				{
					phases += "C";
				}

				return phases;
			}
		}

		/// <summary>
		/// Получить размер провода по индексу 0-current,1-neutral,2-ground
		/// </summary>
		/// <param name="index">Индекс</param>
		/// <returns>Размер провода</returns>
		private IWireSize GetWireSize(int index)
		{
			// Any parse or lookup failure yields null, so a missing entry at the index, a null
			// wire type or a null size string all read as "no wire of this kind".
			try
			{
				// The size string is split on commas; 0 is the phase entry, 1 the neutral, 2 the
				// ground.
				string wireSizeEntry = _revitSystem.WireSizeString.Split(',')[index].Trim();

				// The size name is the text after the first '#'. If there is no '#', IndexOf gives
				// -1 and the whole entry is kept.
				string sizeName = wireSizeEntry.Substring(wireSizeEntry.IndexOf('#') + 1);

				// The size is matched by exact name against the wire type's temperature-rating
				// sizes. If no size matches, the result is null.
				return _revitSystem.WireType.TemperatureRating.WireSizes.OfType<WireSize>().FirstOrDefault(ws => ws.Size == sizeName) is not { } wire ? null : new RevitWireSize(wire);

			}
			catch (Exception)
			{
				return null;
			}
		}

		/// <summary>
		/// Размер провода фазы
		/// </summary>
		public IWireSize CurrentWire => GetWireSize(0);

		/// <summary>
		/// Размер провода нейтрали
		/// </summary>
		public IWireSize NeutralWire => GetWireSize(1);

		/// <summary>
		/// Размер провода земли
		/// </summary>
		public IWireSize GroundWire => GetWireSize(2);

		/// <summary>
		/// Марка проводов
		/// </summary>
		public string WireMark
		{
			// Conductors of the same size are merged into one group, because RevitWireSize
			// equality is by size name.
			get
			{
				var current = CurrentWire;
				var neutral = NeutralWire;
				var ground = GroundWire;

				// The dictionary enumeration order is taken as the order of the text, so keys are
				// added phase, neutral, ground.
				var wires = new Dictionary<IWireSize, uint>();

				// The phase entry is always the first key added, so it is set directly.
				if (current is { })
				{
					wires[current] = 0;
					wires[current] += HotConductorsNumber.Value;
				}

				if (neutral is { })
				{
					// A neutral that has the same size as the phase adds to its count instead of
					// making a second group.
					if (wires.ContainsKey(neutral))
					{
						wires[neutral] += NeutralConductorsNumber.Value;
					}
					else
					{
						wires[neutral] = NeutralConductorsNumber.Value;
					}
				}

				if (ground is { })
				{
					// A ground size matching an earlier group is summed in the same way.
					if (wires.ContainsKey(ground))
					{
						wires[ground] += GroundConductorsNumber.Value;
					}
					else
					{
						wires[ground] = GroundConductorsNumber.Value;
					}
				}

				// Each group becomes "countxsize" and groups are joined with '+'. The trailing '+'
				// is trimmed. For example, 3 phase and 1 neutral of size 2.5 with 1 ground of size
				// 1.5 give "4x2.5+1x1.5". If no sizes are found the result is empty.
				return wires.Aggregate(string.Empty, (current, sizeGroup) => current + $"{sizeGroup.Value}x{sizeGroup.Key.Size}+").TrimEnd('+');
			}
		}

		/// <summary>
		/// Распределительное устройство, с которым соединена цепь (панель)
		/// </summary>
		public IRevitFamilyInstance BaseEquipment
		{
			get
			{
				var baseEquipmentElement = _revitSystem.BaseEquipment;

				// A circuit with no panel gives null rather than a wrapper.
				return baseEquipmentElement == null ? null : new RevitFamilyInstance(baseEquipmentElement);
			}
		}
	}

    /// <summary>
    /// Фабрика электрических систем
    /// </summary>
    internal sealed class ElectricalSystemFactory : IElectricalSystemFactory
    {
		/// <summary>
		/// Подходит ли данный элемент модели данному типу элемента
		/// </summary>
		/// <param name="revitElement">Элемент Revit</param>
		/// <returns>Результат проверки</returns>
		public bool IsSuitable(IRevitElement revitElement) => ((RevitElement)revitElement).Element is Autodesk.Revit.DB.Electrical.ElectricalSystem;

		/// <summary>
		/// Создать необходимый объект по ссылке на Revit элемент
		/// </summary>
		/// <param name="revitElement">Элемент Revit</param>
		/// <returns>Электрическая система</returns>
		public IElectricalSystem Create(IRevitElement revitElement)
		{
			// The element must wrap a Revit electrical system; otherwise the cast below throws.
			Guard.ThrowIf.Argument.IsNull(revitElement, nameof(revitElement));

			return new ElectricalSystem((Autodesk.Revit.DB.Electrical.ElectricalSystem)((RevitElement)revitElement).Element);
		}
	}
}
