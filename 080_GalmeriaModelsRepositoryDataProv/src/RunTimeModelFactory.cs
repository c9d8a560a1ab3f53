/*
 * Builds a compiled protobuf-net model for DTO types by reflection, without relying on
 * serialization attributes. A stack walks the type graph: collections are replaced by their
 * element type, basic types are skipped, and each other type is registered once. Its public
 * instance fields, then properties, are numbered from 1, and their types are pushed in turn.
 * Before registering, each type is checked to be constructible from what is serialized. The model
 * is then compiled explicitly, with an optional compiled type name.
 */
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using Galmeria.Extensions;
using Galmeria.Collections.WriteProtected.Constant.List;
using Galmeria.StructLinq;
using ProtoBuf.Meta;
using Type = System.Type;


namespace Galmeria.ModelsRepository.DataProvider.Serialization.Implementation;

public static class RunTimeModelFactory
{
    private const BindingFlags PublicNonStaticBinding = BindingFlags.Instance | BindingFlags.Public;

    public static TypeModel GenerateRuntimeTypeModelWithDtoTypes(
        IEnumerable<ITypeDefinition> typesDefinitions,
        string?                      name = null)
    {
        Guard.ThrowIf.Argument.IsNull(typesDefinitions);

        // Only the converters' DTO types go into the model, never the value types themselves.
        return GenerateRuntimeTypeModel(typesDefinitions.Select(t => t.DtoConverter.DtoType), name);
    }

    private static TypeModel GenerateRuntimeTypeModel(IEnumerable<Type> typesToSerialize, string? name = null)
    {
        var typeModel = TypeModel.Create();
        // Automatic compilation is turned off; the `Compile` call below produces the model that is
        // returned.
        typeModel.AutoCompile = false;

        var registeredTypes = new HashSet<Type>();
        // Pop order does not affect field numbers, since those come only from member positions.
        var typesToRegister = new Stack<Type>(typesToSerialize);
        while (typesToRegister.TryPop(out var typeToSerialize))
        {
            AddTypeToTypeModelAndEnqueueDependentTypes(typeToSerialize, typeModel, registeredTypes, typesToRegister);
        }

        var compilerOptions = new RuntimeTypeModel.CompilerOptions();
        if (name != null)
        {
            compilerOptions.TypeName = name;
        }

        return typeModel.Compile(compilerOptions);
    }

    private static void AddTypeToTypeModelAndEnqueueDependentTypes(
        Type                typeToSerialize,
        RuntimeTypeModel    typeModel,
        HashSet<Type>       registeredTypes,
        Stack<Type>         typesToRegister)
    {
        // Only the element type is registered. For example, `List<Point>` pushes `Point`, and
        // `int[]` pushes `int`, which is then skipped as basic.
        if (typeToSerialize.IsEnumerableExceptingString())
        {
            typesToRegister.Push(GetCollectionGenericTypeOrThrow(typeToSerialize));
            return;
        }

        // Basic types return before the set is touched, so they never enter `registeredTypes`.
        if (typeModel.CanSerializeBasicType(typeToSerialize))
        {
            return;
        }

        // `Add` returns false for a type already seen, which ends cycles such as a `Node` type
        // with a `Node` member.
        var needToRegisterType = registeredTypes.Add(typeToSerialize);
        if (needToRegisterType == false)
        {
            return;
        }

        var serializedMemberInfos = GetSerializedMemberInfos(typeToSerialize);
        AssertTypeMembersAreSuitableForSerialization(typeToSerialize, serializedMemberInfos);

        // With default behaviour off, only the members added in the loop below are serialized.
        var metaType = typeModel.Add(typeToSerialize, applyDefaultBehaviour: false);
        for (var i = 0; i < serializedMemberInfos.Count; i++)
        {
            // Numbers follow list position, fields first. A field `X` with properties `A` and `B`
            // gives `X=1`, `A=2`, `B=3`, so adding or reordering members changes the wire format.
            metaType.Add(i + 1, serializedMemberInfos[i].Name);
            typesToRegister.Push(serializedMemberInfos[i].Type);
        }
    }

    private static Type GetCollectionGenericTypeOrThrow(Type typeToSerialize)
    {
        if (typeToSerialize.IsArray)
        {
            return typeToSerialize.GetElementType()
                ?? throw new InvalidOperationException("Cannot get element type of array");
        }

        if (typeToSerialize.IsGenericList())
        {
            return typeToSerialize.GenericTypeArguments[0];
        }

        // Other enumerables, such as a `HashSet` or `Dictionary`, are rejected here.
        throw new InvalidOperationException($"{typeToSerialize.FullName}: collection type must be List or array");
    }

    private static ConstantList<SerializedMemberInfo> GetSerializedMemberInfos(Type type)
    {
        // Private and static members are never serialized.
        var fields     = type.GetFields(PublicNonStaticBinding);
        var properties = type.GetProperties(PublicNonStaticBinding);

        var membersInfoBuilder = ConstantList.CreateBuilder<SerializedMemberInfo>(fields.Length + properties.Length);

        foreach (var field in fields)
        {
            // A field counts as editable unless it is `readonly`.
            membersInfoBuilder.Add(new SerializedMemberInfo(field.FieldType, field.Name, !field.IsInitOnly));
        }

        foreach (var property in properties)
        {
            // A property counts as editable when it has a setter.
            membersInfoBuilder.Add(new SerializedMemberInfo(property.PropertyType, property.Name, property.CanWrite));
        }

        return membersInfoBuilder.MoveToConstant();
    }

    /// <summary>
    /// `All` is true on an empty list, so a type with no public members takes the first branch and
    /// needs a parameterless constructor or must be a struct.
    /// </summary>
    private static void AssertTypeMembersAreSuitableForSerialization(
        Type                         typeToSerialize,
        ConstantList<SerializedMemberInfo> serializedMemberInfos)
    {
        // If object has writable members it is considered editable and will be deserialized
        //      to object with default constructor and members will be written after that.
        // If object has no writable members, types are still can be serialized if object has constructor with all members types.
        if (serializedMemberInfos.All(info => info.IsEditable))
        {
            // A struct always has its parameterless constructor, though reflection does not list it.
            if (typeToSerialize.IsValueType || typeToSerialize.HasConstructor(Type.EmptyTypes))
            {
                return;
            }

            throw new InvalidOperationException(
                $"{typeToSerialize.FullName} has only editable fields but no default constructor");
        }

        if (serializedMemberInfos.All(info => info.IsReadOnly))
        {
            // The array lists field types before property types, the same order the members were
            // collected in.
            var serializedMemberTypes = serializedMemberInfos.Select(info => info.Type).ToArray();
            if (typeToSerialize.HasConstructor(serializedMemberTypes))
            {
                return;
            }

            throw new InvalidOperationException(
                $"{typeToSerialize.FullName} has only read-only members but no constructor with matching types");
        }

        // A mix is rejected, for example one `readonly` field alongside a property with a setter.
        throw new InvalidOperationException(
            $"{typeToSerialize.FullName}: all members must be either editable or read-only");
    }
    
    #region Nested type: SerializedMemberInfo

    /// <summary>
    /// One public member chosen for serialization: its type, its name, and whether it can be set
    /// after construction.
    /// </summary>
    private readonly record struct SerializedMemberInfo(Type Type, string Name, bool IsEditable)
    {
        public bool IsReadOnly => !IsEditable;
    }

    #endregion
}
