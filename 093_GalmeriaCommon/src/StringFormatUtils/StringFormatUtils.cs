using System.Collections.Generic;
using System.Text;

namespace Galmeria.Common.StringFormatUtils
{
    public static class StringFormatUtils
    {
        /// <summary>
        /// Turns a format with named holes (<c>{name}</c>, <c>{name,align}</c>, <c>{name:fmt}</c>) into one that
        /// <see cref="string.Format(string, object[])"/> takes, replacing each name found in
        /// <paramref name="nameToIndex"/> by its index. Escaped braces (<c>{{</c>, <c>}}</c>) and holes whose
        /// name is not in the map (e.g. already <c>{0}</c>) are left as they are.
        /// </summary>
        public static string ReplaceNamedArgumentsByDigits(string format, Dictionary<string, int> nameToIndex)
        {
            Guard.ThrowIf.Argument.IsNull(format);
            Guard.ThrowIf.Argument.IsNull(nameToIndex);

            var result = new StringBuilder(format.Length);
            int position = 0;

            while (position < format.Length)
            {
                char current = format[position];

                if (current == '{' && position + 1 < format.Length && format[position + 1] == '{')
                {
                    result.Append("{{");
                    position += 2;
                    continue;
                }

                int close = current == '{' ? format.IndexOf('}', position + 1) : -1;
                if (close < 0)
                {
                    result.Append(current);
                    position++;
                    continue;
                }

                int nameEnd = format.IndexOfAny(new[] { ',', ':' }, position + 1, close - position - 1);
                if (nameEnd < 0)
                    nameEnd = close;

                string name = format.Substring(position + 1, nameEnd - position - 1).Trim();
                if (nameToIndex.TryGetValue(name, out int index))
                {
                    result.Append('{').Append(index).Append(format, nameEnd, close - nameEnd + 1);
                }
                else
                {
                    result.Append(format, position, close - position + 1);
                }

                position = close + 1;
            }

            return result.ToString();
        }
    }
}
