using System;

namespace Galmeria.Utils
{
    /// <summary>
    /// An ARGB colour that does not depend on WinForms or WPF; 026 CwColorConverter maps it to the
    /// WPF Color. The default value is transparent black (all channels 0); the three-channel
    /// constructor gives an opaque colour.
    /// </summary>
    [Serializable]
    public struct CwColor : IEquatable<CwColor>
    {
        public CwColor(byte r, byte g, byte b)
            : this(255, r, g, b)
        {
        }

        public CwColor(byte a, byte r, byte g, byte b)
            : this()
        {
            A = a;
            R = r;
            G = g;
            B = b;
        }

        public byte A { get; set; }
        public byte R { get; set; }
        public byte G { get; set; }
        public byte B { get; set; }

        /// <summary>
        /// Packs the channels as 0xAARRGGBB, the layout of System.Drawing.Color.ToArgb.
        /// </summary>
        public int ToArgb()
        {
            return (A << 24) | (R << 16) | (G << 8) | B;
        }

        /// <summary>
        /// The reverse of ToArgb.
        /// </summary>
        public static CwColor ConvertIntToColor(int argb)
        {
            return new CwColor((byte)((argb >> 24) & 0xff), (byte)((argb >> 16) & 0xff), (byte)((argb >> 8) & 0xff), (byte)(argb & 0xff));
        }

        public bool Equals(CwColor other)
        {
            return A == other.A && R == other.R && G == other.G && B == other.B;
        }

        public override bool Equals(object obj)
        {
            return obj is CwColor && Equals((CwColor)obj);
        }

        public override int GetHashCode()
        {
            return ToArgb();
        }

        public static bool operator ==(CwColor left, CwColor right)
        {
            return left.Equals(right);
        }

        public static bool operator !=(CwColor left, CwColor right)
        {
            return !left.Equals(right);
        }

        public override string ToString()
        {
            return string.Format("{0}, {1}, {2}, {3}", A, R, G, B);
        }
    }
}
