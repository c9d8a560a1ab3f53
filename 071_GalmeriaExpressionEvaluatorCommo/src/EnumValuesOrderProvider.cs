/*
 * Gives each enum member its position in the order GetEnumValues returns them, counting from 0, as
 * a fixed dictionary.
 */
using Galmeria.Collections.WriteProtected.Constant.Dictionary;

namespace Galmeria.ExpressionEvaluator.CommonFunctions
{
    internal static class EnumValuesOrderProvider
    {
        public static ConstantDictionary<TEnum, int> GetOrder<TEnum>() where TEnum: Enum
        {
            Array enumValues = typeof(TEnum).GetEnumValues();
            ConstantDictionary<TEnum, int>.Builder builder =
                ConstantDictionary.CreateBuilder<TEnum, int>(enumValues.Length);

            int index = 0;

            foreach (object enumValue in enumValues)
            {
                // Values come back sorted by underlying value, so for enum { A = 5, B = 1 } B maps
                // to 0 and A to 1.
                builder.Add((TEnum)enumValue, index);
                index++;
            }

            return builder.MoveToConstant();
        }
    }
}
