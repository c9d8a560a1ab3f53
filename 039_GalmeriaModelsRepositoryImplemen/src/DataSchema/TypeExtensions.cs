/*
 * Reflection helpers for reading a data schema from types. They find properties that are
 * implemented explicitly, flatten the properties of a type's interfaces, and look up attributes on
 * a type and its interfaces. The hierarchy lookup resolves interfaces before the types that
 * implement them and rejects conflicting attributes.
 */
using System.Collections.Immutable;
using System.Diagnostics.CodeAnalysis;
using System.Reflection;
using Galmeria.Collections.WriteProtected.Constant;
using Galmeria.Collections.WriteProtected.Constant.List;
using Galmeria.Collections.WriteProtected.ReadOnly.List;
using Guard;
using Galmeria.Extensions;
using Galmeria.Collections.WriteProtected.Extensions;

namespace Galmeria.ModelsRepository.Implementation.DataSchema;
 
internal static class TypeExtensions
{
    /// <summary>
    /// Explicit interface implementations have private, final accessors, so the getter is the test.
    /// Properties without a getter are skipped, and so are properties declared on base classes.
    /// </summary>
    internal static ConstantList<MemberInfo> GetExplicitProperties(this Type type)
    {
        ThrowIf.Argument.IsNull(type, nameof(type));

        ConstantList<MemberInfo>.Builder explicitProperties = ConstantList.CreateBuilder<MemberInfo>(0);

        foreach (PropertyInfo property in type.GetProperties(BindingFlags.Instance | BindingFlags.DeclaredOnly | BindingFlags.NonPublic))
        {
            MethodInfo? getMethod = property.GetGetMethod(true);
            if (getMethod?.IsFinal == true && getMethod.IsPrivate)
            {
                explicitProperties.Add(property);
            }
        }

        return explicitProperties.MoveToConstant();
    }

    internal static ConstantList<PropertyInfo> GetAllInterfacesProperties(this Type type)
    {
        ThrowIf.Argument.IsNull(type, nameof(type));

        // The results are not deduplicated, so a property name that appears in several interfaces
        // yields several entries.
        return type.GetInterfaces().SelectMany(i => i.GetProperties()).ToConstantList();
    }

    public static bool ContainsAttributeInHierarchy<T>(this Type targetType) 
        where T : Attribute
    {
        ThrowIf.Argument.IsNull(targetType, nameof(targetType));

        // The type itself is checked with base classes included. Its interfaces are checked as
        // well, and Union removes duplicate types.
        return new[] { targetType }.Union(targetType.GetInterfaces()).Any(type => type.GetCustomAttribute<T>(true) != null);
    }

    public static bool TryGetFirstAttributeInHierarchy<T>(this Type targetType, [MaybeNullWhen(false)] out T attribute)
        where T : Attribute
    {
        ThrowIf.Argument.IsNull(targetType, nameof(targetType));

        // Holds each resolved type mapped to its attribute, or to null when it has none.
        Dictionary<Type, T?> proceededTypesAttributes = new();
        // Holds types whose interfaces have been pushed but whose attribute is not yet resolved.
        HashSet<Type> processedTypes = new();
        Stack<Type> typesForProceeding = new();

        typesForProceeding.Push(targetType);
        while (typesForProceeding.TryPop(out Type? sourceType))
        {
            // An interface that is reachable through several paths is resolved only once.
            if(proceededTypesAttributes.ContainsKey(sourceType))
                continue;

            if (processedTypes.Contains(sourceType))
            {
                // The interfaces were pushed above this type, so they are all resolved by now. The
                // HashSet uses Attribute.Equals, which compares field values, so equal attributes
                // from two interfaces count as one.
                HashSet<T> inheritedAttributesTypes = sourceType.GetInterfaces()
                    .SelectNotNull(i => proceededTypesAttributes[i])
                    .ToHashSet();
                // Example: class C implements I1 marked A("x") and I2 with none, so C gets A("x").
                // If I2 were marked A("y"), the lookup throws.
                T? attributeInInheritance = inheritedAttributesTypes.Count switch
                {
                    0 => null,
                    1 => inheritedAttributesTypes.First(),
                    _ => throw new InvalidOperationException($"Type {sourceType} has different inherited attributes of type {typeof(T)}")
                };
                
                proceededTypesAttributes.Add(sourceType, attributeInInheritance);
                continue;
            }

            T? typeAttribute = sourceType.GetCustomAttribute<T>();
            if (typeAttribute is not null)
            {
                proceededTypesAttributes.Add(sourceType, typeAttribute);
                continue;
            }
            
            // The type is pushed back under its interfaces, so it is popped again only after they
            // are all resolved.
            typesForProceeding.Push(sourceType);

            typesForProceeding.PushRange(sourceType.GetInterfaces().ToReadOnly());

            processedTypes.Add(sourceType);
        }

        // The target type was pushed first, so it is always resolved before the stack empties.
        attribute = proceededTypesAttributes[targetType];
        return attribute is not null;
    }

    public static T GetCustomAttributeOrThrow<T>(this MemberInfo element)
        where T : Attribute
    {
        ThrowIf.Argument.IsNull(element, nameof(element));
        T? attribute = (T?)element.GetCustomAttribute(typeof(T));
        // The error names the declaring type and the member, for example "Member Foo.Bar".
        if(attribute is null)
            throw new FamilyFacades.InvalidPropertyDefinitionException($"Member {element.DeclaringType}.{element.Name} doesn't contain the {typeof(T)} attribute");

        return attribute;
    }
}
