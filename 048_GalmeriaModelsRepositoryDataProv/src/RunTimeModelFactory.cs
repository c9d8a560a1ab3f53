/*
 * Builds a compiled protobuf-net TypeModel by walking the public instance fields and properties of
 * the given root types. A stack holds types still to visit and a set holds types already added.
 * Collections are replaced by their element type, and basic types the model can already serialize
 * are skipped. Every other type is added with numbered members, and its member types are pushed
 * for later. Each added type must be fully writable with a parameterless constructor, or fully
 * read-only with a constructor matching its member types. Compilation happens once, after the
 * walk.
 */
using System.Reflection;
using Galmeria.Collections.WriteProtected.Constant.List;
using Galmeria.StructLinq;
using Galmeria.Utils;
using ProtoBuf.Meta;

namespace Galmeria.ModelsRepository.DataProvider;

public static class RunTimeModelFactory
{
    private const BindingFlags PublicNonStaticBinding = BindingFlags.Instance | BindingFlags.Public;

    public static TypeModel GenerateRuntimeTypeModelWithDtoTypes(
        IEnumerable<ITypeDefinition> typeDefinitions,
        string? name = null)
    {
        Guard.ThrowIf.Argument.IsNull(typeDefinitions, nameof(typeDefinitions));

        return GenerateRuntimeTypeModel(
            typeDefinitions.Select(definition => definition.DtoConverter.DtoType),
            name);
    }

    private static TypeModel GenerateRuntimeTypeModel(
        IEnumerable<Type> typesToSerialize,
        string? name = null)
    {
        RuntimeTypeModel typeModel = TypeModel.Create();
        // Automatic compilation is turned off, so the explicit Compile call at the end does the
        // compiling.
        typeModel.AutoCompile = false;
        HashSet<Type> registeredTypes = new();
        // The stack is seeded with the root types and may hold the same type more than once,
        // because registeredTypes filters out repeats when they are popped.
        Stack<Type> typesToRegister = new(typesToSerialize);
        while (typesToRegister.TryPop(out Type? typeToRegister))
            AddTypeToTypeModelAndEnqueueDependentTypes(typeToRegister
                , typeModel
                , registeredTypes
                , typesToRegister);
        var compileOptions = new RuntimeTypeModel.CompilerOptions();
        if (name is not null)
            compileOptions.TypeName = name;
        return typeModel.Compile(compileOptions);
    }

    private static void AddTypeToTypeModelAndEnqueueDependentTypes(Type typeToSerialize,
        RuntimeTypeModel typeModel,
        ISet<Type> registeredTypes,
        Stack<Type> typesToRegister)
    {
        // The collection check comes before the basic-type and duplicate checks. So the collection
        // type itself is never registered: List<Foo> pushes Foo, and int[] pushes int, which is
        // then skipped as basic.
        if (typeToSerialize.IsEnumerableExceptingString())
        {
            typesToRegister.Push(GetCollectionGenericTypeOrThrow(typeToSerialize));
            return;
        }

        // Basic types return before they are added to registeredTypes, so they can be popped and
        // skipped many times.
        if (typeModel.CanSerializeBasicType(typeToSerialize)) return;

        // If type is already added don't add it again
        if (!registeredTypes.Add(typeToSerialize))
            return;

        ConstantList<SerializedMemberInfo> serializedMemberInfos = GetSerializedMemberInfos(typeToSerialize);

        AssertTypeMembersAreSuitableForSerialization(typeToSerialize, serializedMemberInfos);

        MetaType metaType = typeModel.Add(typeToSerialize, false);
        for (int i = 0; i < serializedMemberInfos.Count; i++)
        {
            (Type fieldType, string fieldName, _) = serializedMemberInfos[i];

            // Field numbers are 1-based and follow the list order, with fields first and then
            // properties. For example, fields a and b and property C get 1, 2 and 3.
            metaType.Add(i + 1, fieldName);
            typesToRegister.Push(fieldType);
        }
    }

    /// <summary>
    /// Arrays give their element type and generic lists give their first type argument. Any other
    /// enumerable, such as a dictionary, throws.
    /// </summary>
    private static Type GetCollectionGenericTypeOrThrow(Type typeToSerialize) =>
        typeToSerialize.IsArray
            ? typeToSerialize.GetElementType() ??
              throw new InvalidOperationException("Cannot get element type of array")
            : typeToSerialize.IsGenericList()
                ? typeToSerialize.GenericTypeArguments[0]
                : throw new InvalidOperationException(typeToSerialize.FullName +
                                                      ": collection type must be List or array");

    private static ConstantList<SerializedMemberInfo> GetSerializedMemberInfos(Type type)
    {
        FieldInfo[] fieldInfos = type.GetFields(PublicNonStaticBinding);
        PropertyInfo[] propertyInfos = type.GetProperties(PublicNonStaticBinding);
        ConstantList<SerializedMemberInfo>.Builder builder
            = ConstantList.CreateBuilder<SerializedMemberInfo>(fieldInfos.Length + propertyInfos.Length);

        foreach (FieldInfo fieldInfo in fieldInfos)
            builder.Add(new SerializedMemberInfo(fieldInfo.FieldType, fieldInfo.Name, !fieldInfo.IsInitOnly));

        foreach (PropertyInfo propertyInfo in propertyInfos)
            builder.Add(new SerializedMemberInfo(propertyInfo.PropertyType, propertyInfo.Name, propertyInfo.CanWrite));

        return builder.MoveToConstant();
    }

    private static void AssertTypeMembersAreSuitableForSerialization(
        Type typeToSerialize,
        ConstantList<SerializedMemberInfo> serializedMemberInfos)
    {
        // A type with no public members also passes this check, so it only needs a parameterless
        // constructor.
        if (serializedMemberInfos.All(info => info.IsEditable))
        {
            // if using default constructor, set() is required
            if (typeToSerialize.HasConstructor(Type.EmptyTypes)) return;

            throw new InvalidOperationException(
                typeToSerialize.FullName + " has only editable fields but no default constructor");
        }

        if (serializedMemberInfos.All(info => info.IsReadOnly))
        {
            // if using constructor with params, all properties should be readonly
            if (typeToSerialize.HasConstructor(serializedMemberInfos.Select(info => info.Type).ToArray())) return;

            throw new InvalidOperationException(typeToSerialize.FullName +
                                                " has only read-only members but no constructor with matching types");
        }

        // This is reached only when writable and read-only members are mixed.
        throw new InvalidOperationException(
            typeToSerialize.FullName + ": all members must be either editable or read-only");
    }

    private readonly record struct SerializedMemberInfo(
        Type Type,
        string Name,
        bool IsEditable)
    {
        public bool IsReadOnly => !IsEditable;
    }
}
