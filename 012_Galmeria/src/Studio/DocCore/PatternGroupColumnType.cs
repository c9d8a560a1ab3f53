using Galmeria.Reflection;

namespace Galmeria.Studio.DocCore {
    /// <summary>
    /// The display names are listed as value/text pairs.
    /// </summary>
    [EnumAttribute(new object[] { PatternGroupAddColumnType.DIGITAL, "Цифровой", PatternGroupAddColumnType.STRING, "Текстовый" })]
    public enum PatternGroupAddColumnType {
        /// <summary>
        /// цифровой
        /// </summary>
        DIGITAL,
        /// <summary>
        /// текстовый
        /// </summary>
        STRING,
    }
    /// <summary>
    /// Type items in columns
    /// </summary>
    [EnumAttribute(new object[] { PatternGroupColumnType.NOT_CATEGORIZE, "Не группировать", PatternGroupColumnType.CATEGORIZE, "Группировать", PatternGroupColumnType.ADD, "Суммировать" })]
    public enum PatternGroupColumnType {
        /// <summary>
        /// Группировать
        /// </summary>
        CATEGORIZE,
        /// <summary>
        /// Суммировать
        /// </summary>
        ADD,
        /// <summary>
        /// Не группировать
        /// </summary>
        NOT_CATEGORIZE
    }
}
