/*
 * Class-only, non-inherited marker that the registrator below scans for.
 */
namespace Galmeria.Collaboration.Serialization.OperationSerializers;

[AttributeUsage(AttributeTargets.Class, Inherited = false)]
internal sealed class AtomicOperationSerializerAttribute: Attribute
{
}
