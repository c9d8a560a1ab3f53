/*
 * Parses a slash-separated list of numbers with DoubleParser, so "1.5/2/3" becomes 1.5, 2, 3. A
 * null or empty string gives an empty list, and any piece that fails to parse discards everything
 * and returns an empty list.
 */
using System.Collections.Generic;
using Galmeria.Extensions;

namespace Galmeria.Studio.Utils
{
    public class StringToDoubleParser
    {
        public static List<double> ConvertStringToDoubleList(string sourceString)
        {
            var newValue = new List<double>();
            var sourceValue = sourceString;
            if (string.IsNullOrEmpty(sourceValue))
            {
                return newValue;
            }

            // Only the ends of the whole string are trimmed; the pieces between slashes are parsed
            // as they stand.
            sourceValue = sourceValue.Trim();
            var lastArg = false;

            do
            {
                var valueArg = string.Empty;
                if (sourceValue.Contains("/"))
                {
                    valueArg = sourceValue.Substring(0, sourceValue.IndexOf("/"));
                }
                else
                {
                    valueArg = sourceValue;
                    lastArg = true;
                }

                var value = 0.0;
                if (!DoubleParser.TryParse(valueArg, out value))
                {
                    return new List<double>();
                }

                newValue.Add(value);

                if (!lastArg)
                {
                    // Drops the parsed piece and its slash. A trailing slash leaves an empty rest,
                    // which ends the loop, so "1/2/" yields 1, 2.
                    sourceValue = sourceValue.Substring(sourceValue.IndexOf("/") + 1);
                }

            } while (!lastArg && sourceValue.Length != 0);

            return newValue;
        }
    }
}
