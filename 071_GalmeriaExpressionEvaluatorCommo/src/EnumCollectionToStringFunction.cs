namespace Galmeria.ExpressionEvaluator.CommonFunctions;

using System.Collections.Generic;
using System.Text;

using Galmeria.Collections.WriteProtected.ReadOnly.List;
using Galmeria.ExpressionEvaluator.CommonFunctions.Resources;
using Galmeria.Localization;

/// <summary> Represents the function that allows to convert enum collection to string. </summary>
/// <typeparam name="TEnum">The type of enum value.</typeparam>
public sealed partial class EnumCollectionToStringFunction<TCollection, TEnum> :
    ICustomFunction<TCollection, string, string>
    where TCollection : IReadOnlyCollection<TEnum>
    where TEnum : struct, Enum
{
    /// <summary>
    /// The enum values are cached once when the function is built and in the order reflection
    /// returns them.
    /// </summary>
    public EnumCollectionToStringFunction()
    {
        List<TEnum> values = new List<TEnum>();
        foreach (object? enumValue in typeof(TEnum).GetEnumValues())
        {
            values.Add((TEnum)enumValue);
        }

        this._enumValues = values;
    }

    public string Name => nameof(Galmeria.ExpressionEvaluator.CommonFunctions.EnumCollectionToStringFunction<TCollection, TEnum>.ToString);

    public string Description => Strings.EnumCollectionToStringFunction;

    /// <summary>
    /// Writes the localized names of the enum values that are NOT in the collection, joined by the
    /// separator.
    /// </summary>
    public string Evaluate(ExpressionEvaluationContext evaluationContext, TCollection collection, string separator)
    {
        Guard.ThrowIf.Argument.IsNull(collection);
        Guard.ThrowIf.Argument.IsNull(separator);

        StringBuilder stringBuilder = new StringBuilder();
        // A new converter is created on each call.
        ConcurrentLocalizedEnumConverter<TEnum> converter = new ConcurrentLocalizedEnumConverter<TEnum>();
        // Declaration order decides output order. A collection that holds every value gives an
        // empty string.
        foreach (TEnum enumValue in GetOppositeCollection(collection))
        {
            if (stringBuilder.Length != 0)
            {
                stringBuilder.Append(separator);
            }

            stringBuilder.Append(converter.Convert(enumValue));
        }

        return stringBuilder.ToString();
    }

    /// <summary> Returns opposite collection to the current collection. For example, returns { RadiusType::Diameter
    /// } if { RadiusType::Radius } is gotten as a parameter. </summary>
    /// <param name="collection"> The collection. </param>
    /// <returns> An opposite collection. </returns>
    private ReadOnlyList<TEnum> GetOppositeCollection(TCollection collection)
    {
        // Duplicates in the input have no effect.
        List<TEnum> oppositeCollection = new List<TEnum>();
        foreach (TEnum enumValue in this._enumValues)
        {
            if (!collection.Contains(enumValue))
            {
                oppositeCollection.Add(enumValue);
            }
        }

        return oppositeCollection;
    }
}
