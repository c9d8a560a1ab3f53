/*
 * Wraps a Revit wire size, reading the diameter as feet and the ampacity as amperes, and defines
 * equality by size name.
 */
using Autodesk.Revit.DB.Electrical;
using Galmeria.RBim.RPlatform.Types.Electricity;
using Galmeria.ValueObjects.Common;
using Galmeria.ValueObjects.Electricity;

namespace Galmeria.RPlatform.Realization.Types.Electricity
{
	internal sealed class RevitWireSize : IWireSize
	{
		private readonly WireSize _wireSize;

		public RevitWireSize(WireSize wireSize)
		{
			Guard.ThrowIf.Argument.IsNull(wireSize, "wireSize");
			_wireSize = wireSize;
		}

		#region IWireSize Members

		public string Size
		{
			get { return _wireSize.Size; }
		}

		public Distance Diameter
		{
			get { return Distance.FromFt(_wireSize.Diameter); }
		}

		public Current Ampacity
		{
			get { return Current.FromAmperes(_wireSize.Ampacity); }
		}

		public bool InUse
		{
			get { return _wireSize.InUse; }
		}

		#endregion

		/// <summary>
		/// Two wrappers are equal when their size strings match, even if they come from separate
		/// lookups. The hash code uses the same string, which keeps equality and hashing consistent
		/// for dictionary keys.
		/// </summary>
		public override bool Equals(object obj)
		{
			if (ReferenceEquals(this, obj)) return true;
			var revitWireSize = obj as RevitWireSize;
			return revitWireSize != null && revitWireSize.Size == Size;
		}

		public override int GetHashCode()
		{
			return Size.GetHashCode();
		}
	}
}
