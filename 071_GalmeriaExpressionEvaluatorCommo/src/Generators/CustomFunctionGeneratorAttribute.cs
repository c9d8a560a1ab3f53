using System;

namespace Galmeria.ExpressionEvaluator.CommonFunctions.Generators;

/// <summary>
/// Атрибут, используемый для указания того, что класс является генератором пользовательских функций.
/// </summary>
[AttributeUsage(AttributeTargets.Class, Inherited = false)]
internal sealed class CustomFunctionGeneratorAttribute : Attribute
{
}
