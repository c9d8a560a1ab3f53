using Galmeria.ModelsRepository.BasicData;

namespace Galmeria.ModelsRepository.BasicData.FacadeComparers;

/// <summary>
/// Two IPrototype facades are equal when all their properties are.
/// </summary>
public static class PrototypeEqualityComparer
{
    public static bool Equals(IPrototype? a, IPrototype? b)
    {
        if (ReferenceEquals(a, b)) return true;
        if (a is null || b is null) return false;

        return object.Equals(a.InstancesCount, b.InstancesCount);
    }
}
