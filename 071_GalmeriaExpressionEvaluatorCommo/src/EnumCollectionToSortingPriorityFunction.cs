/*
 * Computes a sorting-priority string for a collection of TEnum values. Each instance caches every
 * TEnum value once. Evaluate builds the complement of the input, meaning the values absent from
 * it, and passes that complement together with the full value list to
 * EnumCollectionToMaskedPriorityConverter.
 */
namespace Galmeria.ExpressionEvaluator.CommonFunctions;

using Galmeria.Collections.WriteProtected.Constant.List;
using Galmeria.Collections.WriteProtected.ReadOnly.List;
using Galmeria.ExpressionEvaluator.CommonFunctions.Resources;

public sealed class EnumCollectionToSortingPriorityFunction<TCollection, TEnum> :
    ICustomFunction<TCollection, string>
    where TCollection : IReadOnlyCollection<TEnum>
    where TEnum : struct, Enum
{
    /// <summary>
    /// Every TEnum value in the order GetEnumValues returns, which is sorted by underlying value.
    /// This field drives both the complement and the converter.
    /// </summary>
    private readonly ConstantList<TEnum> _enumValues = typeof(TEnum).GetEnumValues().Cast<TEnum>().ToConstantList();

    public string Name => "ToSortingPriority";

    public string Description => Strings.CollectionToSortingPriorityDescription;

    public string Evaluate(ExpressionEvaluationContext evaluationContext, TCollection collection)
    {
        Guard.ThrowIf.Argument.IsNull(collection);

        return EnumCollectionToMaskedPriorityConverter.ToSoringPriority(GetOppositeCollection(collection), this._enumValues);
    }

    /// <summary> Returns opposite collection to the current collection. For example, returns { RadiusType::Diameter
    /// } if { RadiusType::Radius } is gotten as a parameter. </summary>
    /// <param name="collection"> The collection. </param>
    /// <returns> An opposite collection. </returns>
    private ReadOnlyList<TEnum> GetOppositeCollection(TCollection collection)
    {
        List<TEnum> oppositeCollection = new List<TEnum>();
        // Example: TEnum {Radius, Diameter} with the collection {Radius} gives {Diameter}. An
        // empty collection gives every value, and a full collection gives an empty list.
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
