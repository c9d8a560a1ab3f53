/*
 * Plain settable colour record. The parameterless constructor gives R, G and B of 255 with A of 0,
 * and A is an int while R, G and B are bytes.
 */
namespace Galmeria.RbimSerializer.Serializable
{
	public sealed class SerializableColorData
	{
		#region Public Properties

		public byte R { get; set; }
		public byte G { get; set; }
		public byte B { get; set; }
		public int A { get; set; }
		#endregion

		#region Constructor

		public SerializableColorData()
		{
			R = 255;
			G = 255;
			B = 255;
			A = 0;
		}

		public SerializableColorData(byte r, byte g, byte b, int a)
		{
			R = r;
			G = g;
			B = b;
			A = a;
		}
		#endregion
	}
}
