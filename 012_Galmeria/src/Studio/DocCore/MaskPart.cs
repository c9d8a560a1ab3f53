using System.Collections.Generic;

namespace Galmeria.Studio.DocCore
{
    /// <summary>
    /// One piece of a pattern mask: literal text, or (IsValue) the name written between the
    /// opening and closing marks, for example "Name" in "&lt;Name&gt;". Tag holds what the name
    /// was resolved to (a DocSchemaTableField, a counter ...).
    /// </summary>
    public class MaskPart
    {
        public MaskPart(string part, bool isValue)
        {
            Part = part;
            IsValue = isValue;
        }

        public string Part { get; set; }

        public bool IsValue { get; set; }

        public object Tag { get; set; }

        /// <summary>
        /// Splits a mask into literal and value parts; "Nr &lt;Num&gt;/&lt;Year&gt;" with "&lt;" and
        /// "&gt;" gives "Nr ", Num, "/", Year. An opening mark without a closing one is kept as
        /// literal text. A null or empty mask gives an empty list.
        /// </summary>
        public static List<MaskPart> ParseMask(string mask, string open, string close)
        {
            var parts = new List<MaskPart>();
            if (string.IsNullOrEmpty(mask))
                return parts;

            int position = 0;
            while (position < mask.Length)
            {
                int start = mask.IndexOf(open, position);
                int end = start < 0 ? -1 : mask.IndexOf(close, start + open.Length);
                if (start < 0 || end < 0)
                {
                    parts.Add(new MaskPart(mask.Substring(position), false));
                    break;
                }
                if (start > position)
                    parts.Add(new MaskPart(mask.Substring(position, start - position), false));
                parts.Add(new MaskPart(mask.Substring(start + open.Length, end - start - open.Length), true));
                position = end + close.Length;
            }
            return parts;
        }
    }
}
