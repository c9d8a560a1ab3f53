using Autodesk.Revit.DB.Electrical;

using Galmeria.RBim.RPlatform.Types.Electricity;
using Galmeria.ValueObjects.Common;
using Galmeria.ValueObjects.Electricity;

namespace Galmeria.RPlatform.Realization.Types.Electricity
{
	/// <summary>
	/// Кабель Revit
	/// </summary>
	internal sealed class RevitWireSize : IWireSize
	{
		/// <summary>
		/// Размер провода Revit
		/// </summary>
		private readonly WireSize _wireSize;

		public RevitWireSize(WireSize wireSize)
		{
			Guard.ThrowIf.Argument.IsNull(wireSize, nameof(wireSize));

			_wireSize = wireSize;
		}

		/// <summary>
		/// Размер провода
		/// </summary>
		public string Size => _wireSize.Size;

		/// <summary>
		/// Диаметр кабеля(внешний диаметр с изоляцией)
		/// </summary>
		public Distance Diameter => Distance.FromFt(_wireSize.Diameter);

		/// <summary>
		/// Допустимый длительный ток проводника [А]
		/// </summary>
		public Current Ampacity => Current.FromAmperes(_wireSize.Ampacity);

		/// <summary>
		/// Использовать в товарной спецификации
		/// </summary>
		public bool InUse => _wireSize.InUse;

		/// <summary>
		/// Sizes are equal by name only, so a circuit's phase, neutral and ground of the same size
		/// share one key in WireMark.
		/// </summary>
		public override bool Equals(object obj) => ReferenceEquals(this, obj) 
			|| obj is RevitWireSize other && other.Size == Size;

		/// <summary>
		/// The hash follows the same size name as Equals, which keeps dictionary grouping
		/// consistent.
		/// </summary>
		public override int GetHashCode() => Size.GetHashCode();
	}
}
