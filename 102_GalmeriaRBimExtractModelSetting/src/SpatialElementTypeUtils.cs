/*
 * Maps each SpatialElementType to its display name in one dictionary and back again. The reverse
 * lookup scans the values in order, so display names must stay unique.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace Galmeria.RBim.ProjectSettings.ExtractModelSetting
{
    /// <summary>
    /// Имена типов пространственных элементов, как их показывает окно настроек.
    /// </summary>
    public static class SpatialElementTypeUtils
    {
        private static readonly Dictionary<SpatialElementType, string> Names = new Dictionary<SpatialElementType, string>
        {
            [SpatialElementType.Room] = "Помещения",
            [SpatialElementType.Space] = "Пространства"
        };

        /// <summary>
        /// Builds a new list on each call, in the dictionary's enumeration order.
        /// </summary>
        internal static IReadOnlyCollection<string> GetStrings() => Names.Values.ToList();

        public static string GetString(SpatialElementType spatialElementType)
        {
            // A value with no entry throws KeyNotFoundException.
            return Names[spatialElementType];
        }

        public static SpatialElementType GetTypeByString(string spatialElementType)
        {
            foreach (var pair in Names)
            {
                // Compared with ==, so matching is exact and case-sensitive; an unknown or null
                // name falls through to the exception.
                if (pair.Value == spatialElementType)
                    return pair.Key;
            }
            throw new ArgumentOutOfRangeException(nameof(spatialElementType), spatialElementType, null);
        }
    }
}
