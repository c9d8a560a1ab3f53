/*
 * Turns numbers into text: doubles are rounded to a given precision or to three places by default,
 * and byte counts are split into 1024-based units from Tb down to b.
 */
#region

using System.Text;

#endregion

namespace Galmeria.Studio.Utils
{
    public sealed class Format
    {
        private const int defPrec = 3;

        public static string FormatValue(double value, int prec)
        {
            // Math.Round rounds midpoints to even and throws for prec outside 0 to 15.
            return System.Math.Round(value, prec).ToString();
        }

        public static string FormatValue(double value)
        {
            return FormatValue(value, defPrec);
        }

        public static string FormatMemory(long size)
        {
            StringBuilder sb = new StringBuilder();
            // The 1023 mask keeps each unit's remainder below 1024; tera is left unmasked, so it
            // absorbs all higher bits.
            long mask = 1023;

            long tera = size >> 40;
            if (tera > 0)
            {
                sb.Append(tera);
                sb.Append(" Tb ");
            }
            long gig = (size >> 30) & mask;
            if (gig > 0)
            {
                sb.Append(gig);
                sb.Append(" Gb ");
            }
            long meg = (size >> 20) & mask;
            if (meg > 0)
            {
                sb.Append(meg);
                sb.Append(" Mb ");
            }
            long kb = (size >> 10) & mask;
            if (kb > 0)
            {
                sb.Append(kb);
                sb.Append(" Kb ");
            }

            long bb = size & mask;
            if (bb > 0)
            {
                sb.Append(bb);
                sb.Append(" b");
            }

            // The raw count is appended only when a unit above bytes appears, so 1536 gives "1 Kb
            // 512 b (1536)", while 0 gives an empty string.
            if ((tera > 0) || (gig > 0) || (meg > 0) || (kb > 0))
            {
                sb.Append(" (" + size + ")");
            }

            return (sb.ToString());
        }
    }
}
