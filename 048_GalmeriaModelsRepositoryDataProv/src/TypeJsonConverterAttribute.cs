namespace Galmeria.Infrastructure.Model.Json;

/// <summary>
/// Marks a Newtonsoft.Json converter that serializes a model type (registered with the JSON settings
/// by whoever scans for it).
/// </summary>
[AttributeUsage(AttributeTargets.Class, Inherited = false)]
public sealed class TypeJsonConverterAttribute : Attribute
{
}
