/*
 * Newtonsoft converter that reads a JSON array into IReadOnlyList<T> for any element type T;
 * writing is not supported. CanConvert accepts only types whose generic definition is exactly
 * IReadOnlyList<>. ReadJson closes the private static DeserializeList<T> over the element type,
 * found through reflection, and invokes it. Each array element is then deserialized by the
 * caller's serializer.
 */
using System.Reflection;
using Guard;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace Galmeria.CollaborationClient.Implementation;

internal sealed class ReadonlyListJsonConverter : JsonConverter
{
    private readonly MethodInfo _deserializeListMethodInfo;

    public override bool CanRead => true;

    public override bool CanWrite => false;

    public ReadonlyListJsonConverter()
    {
        // The lookup by name needs DeserializeList to stay private and static. If it is renamed or
        // its visibility changes, the constructor's guard fails.
        var deserializeListMethodInfo = GetType().GetMethod(nameof(DeserializeList), BindingFlags.Static | BindingFlags.NonPublic);

        Guard.ThrowIf.Variable.IsNull(deserializeListMethodInfo, nameof(deserializeListMethodInfo));

        _deserializeListMethodInfo = deserializeListMethodInfo;
    }

    public override bool CanConvert(Type objectType)
    {
        Guard.ThrowIf.Argument.IsNull(objectType, nameof(objectType));

        return GetListElementType(objectType) != null;
    }

    public override object ReadJson(JsonReader reader, Type objectType, object existingValue, JsonSerializer serializer)
    {
        Guard.ThrowIf.Argument.IsNull(serializer, nameof(serializer));
        Guard.ThrowIf.Argument.IsNull(objectType, nameof(objectType));
        Guard.ThrowIf.Argument.IsNull(reader, nameof(reader));

        var listElementType = GetListElementType(objectType);

        Guard.ThrowIf.Variable.IsNull(listElementType, nameof(listElementType));

        return _deserializeListMethodInfo.MakeGenericMethod(listElementType).Invoke(null, new object[] { reader, serializer });
    }

    public override void WriteJson(JsonWriter writer, object value, JsonSerializer serializer)
    {
        // Never reached through Newtonsoft, since CanWrite is false.
        throw new NotSupportedException();
    }

    private static Type? GetListElementType(Type listType)
    {
        // For example, IReadOnlyList<Branch> gives Branch, while List<Branch> or a non-generic
        // type gives null.
        if (!listType.IsGenericType ||
            listType.GetGenericTypeDefinition() != typeof(IReadOnlyList<>))
        {
            return null;
        }

        return listType.GetGenericArguments()[0];
    }

    private static IReadOnlyList<T> DeserializeList<T>(JsonReader reader, JsonSerializer serializer)
    {
        // The reader must be at an array start; a JSON object or a null token makes JArray.Load
        // throw.
        var jsonArray = JArray.Load(reader);

        Guard.ThrowIf.Variable.IsNull(jsonArray, nameof(jsonArray));

        return jsonArray
            .Select(j =>
            {
                // Each element goes through the full serializer, so its converters also apply to
                // nested lists. A null element is rejected by the guard below. The result is a
                // List<T>.
                var deserialized = serializer.Deserialize<T>(new JTokenReader(j));

                Guard.ThrowIf.Variable.IsNull(deserialized, nameof(deserialized));

                return deserialized;
            })
            .ToList();
    }
}
