/*
 * Holds one row of a contact-resistance table, whose ColumnInfo attributes map material, section
 * and resistance to columns 0, 1 and 2 by name.
 */
using Galmeria.Reflection;

namespace Galmeria.Electrica.Wires
{
	public class DtContactResistance
	{
		private string _material;
		private double _section;
		private double _resistance;

		[ColumnInfo(ColumnNumber = 0, Name = "Material")]
		public string Material
		{
			get { return _material; }
			set { _material = value; }
		}

		[ColumnInfo(ColumnNumber = 1, Name = "Section")]
		public double Section
		{
			get { return _section; }
			set { _section = value; }
		}

		[ColumnInfo(ColumnNumber = 2, Name = "Resistance")]
		public double Resistance
		{
			get { return _resistance; }
			set { _resistance = value; }
		}

	}
}
