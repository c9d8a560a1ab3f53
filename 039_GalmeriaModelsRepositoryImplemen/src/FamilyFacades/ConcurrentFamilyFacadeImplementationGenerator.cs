/*
 * Builds, at runtime and in one in-memory dynamic assembly per generator instance, a class that
 * implements a family facade interface, plus a creator class that constructs it.
 * GenerateFamilyFacadeCreator first emits the implementation type derived from
 * PredefinedFamilyFacade. That type has a read-only property and backing field for each facade
 * property, a private static DataValueFieldId for each property, and a constructor that reads
 * every value from an IReadOnlyFamily, passing it through the converters schema when the
 * serialized type differs. When the interface carries FacadeComparerAttribute, both Equals
 * overloads delegate to the comparer's static Equals. Once the type is created, the static ids are
 * filled by reflection, and a creator type is emitted whose CreateInstance hands the family and
 * the stored schema to that constructor.
 */
using System.ComponentModel;
using System.Reflection;
using System.Reflection.Emit;
using Galmeria.Core.Container.Attributes;
using Galmeria.Core.Container.LifetimeScopes;
using Galmeria.ModelsRepository.BasicData.FacadeComparers;
using Galmeria.ModelsRepository.DataProvider;
using Galmeria.ModelsRepository.Families;
using Galmeria.ModelsRepository.ObjectsProperties;
using Galmeria.ModelsRepository.PredefinedFamilies;

namespace Galmeria.ModelsRepository.Implementation.FamilyFacades;

/// <summary>
/// Performs action IL Code generation
/// </summary>
[InstancePerMatchingLifetimeScope(typeof(IApplicationLifetimeTag))]
[Localizable(false)]
internal sealed class ConcurrentFamilyFacadeImplementationGenerator : IConcurrentFamilyFacadeImplementationGenerator
{
	/// <summary>
	/// Used as both the dynamic assembly name and the module name; type names are prefixed with the
	/// module's FullyQualifiedName instead.
	/// </summary>
	private const string AssemblyName = "ModelsRepository.Implementation.PredefinedFamilies.AutoGenerate";

	/// <summary>
	/// Names both the comparer's static method looked up by GetEqualsMethod and the two emitted
	/// overloads, so they match IEquatable&lt;T&gt;.Equals and object.Equals.
	/// </summary>
	private const string EqualsMethodName = nameof(IEquatable<int>.Equals);

	/// <summary>
	/// Shared by every call, so type names derived from the same interface would collide on a
	/// second generation in the same instance.
	/// </summary>
	private readonly ModuleBuilder _moduleBuilder;

	/// <summary>
	/// Passed to each creator's constructor and from there to every facade constructor, where the
	/// emitted IL calls GetConverter on it.
	/// </summary>
	private readonly IConcurrentSerializedAsDifferentTypeFamilyFacadePropertyConvertersSchema
		_serializedAsDifferentTypePropertyConvertersSchema;

	/// <summary>
	/// Initializes a new instance of the <see cref="ConcurrentFamilyFacadeImplementationGenerator" /> class.
	/// </summary>
	public ConcurrentFamilyFacadeImplementationGenerator(
		IConcurrentSerializedAsDifferentTypeFamilyFacadePropertyConvertersSchema
			serializedAsDifferentTypePropertyConvertersSchema)
	{
		Guard.ThrowIf.Argument.IsNull(serializedAsDifferentTypePropertyConvertersSchema,
			nameof(serializedAsDifferentTypePropertyConvertersSchema));
		_serializedAsDifferentTypePropertyConvertersSchema = serializedAsDifferentTypePropertyConvertersSchema;

		var asmName = new AssemblyName(AssemblyName);
		// With AssemblyBuilderAccess.Run the emitted types live only in memory for this process.
		var dynamicAsm = AssemblyBuilder.DefineDynamicAssembly(asmName, AssemblyBuilderAccess.Run);
		_moduleBuilder = dynamicAsm.DefineDynamicModule(AssemblyName);
	}

	public IFamilyFacadeCreator<IFamilyFacadeBase> GenerateFamilyFacadeCreator(
		IFamilyFacadeInformationProvider familyDescription)
	{
		Guard.ThrowIf.Argument.IsNull(familyDescription, nameof(familyDescription));

		// The single-or-multiple check applies only to interfaces deriving from
		// IPredefinedFamilyFacade; other facade interfaces go straight to generation.
		if (familyDescription.IfaceType.IsAssignableTo(typeof(IPredefinedFamilyFacade)))
		{
			ThrowIfIsNotAssignableToSingleOrMultipleFamilyFacade(familyDescription.IfaceType);
		}

		// The implementation type must be created first, because CreateInstance emits a newobj
		// against its finished constructor.
		var implementationType = GenerateImplementation(familyDescription);

		var creatorTypeName =
			GetImplementationTypeName(_moduleBuilder.FullyQualifiedName, familyDescription.IfaceType) +
			"InstanceCreator";
		// The creator implements the closed IFamilyFacadeCreator<IfaceType>, so its CreateInstance
		// returns the concrete interface type.
		var familyFacadeCreatorType = typeof(IFamilyFacadeCreator<>).MakeGenericType(familyDescription.IfaceType);
		var creatorTypeBuilder = _moduleBuilder.DefineType(
			creatorTypeName,
			TypeAttributes.Public,
			typeof(object),
			new[]
			{
				familyFacadeCreatorType,
			});

		var converterSchemaField = DefineConvertersSchemaField(creatorTypeBuilder);

		DefineFacadeCreatorConstructor(creatorTypeBuilder, converterSchemaField);

		DefineCreateInstanceMethod(familyDescription, creatorTypeBuilder, converterSchemaField, implementationType);

		// CreateTypeInfo completes the type; nothing can be added to the builder afterwards.
		var creatorImplType = creatorTypeBuilder.CreateTypeInfo()?.AsType();

		Guard.ThrowIf.Variable.IsNull(creatorImplType, nameof(creatorImplType));

		// Matches the single constructor emitted by DefineFacadeCreatorConstructor, which takes
		// only the schema.
		var facade = Activator.CreateInstance(creatorImplType, _serializedAsDifferentTypePropertyConvertersSchema);

		Guard.ThrowIf.Variable.IsNull(facade, nameof(facade));

		return (IFamilyFacadeCreator<IFamilyFacadeBase>)facade;
	}

	private static FieldBuilder DefineConvertersSchemaField(TypeBuilder typeBuilder)
	{
		var converterSchemaField = typeBuilder.DefineField(
			"_serializedAsDifferentTypePropertyConvertersSchema",
			typeof(IConcurrentSerializedAsDifferentTypeFamilyFacadePropertyConvertersSchema),
			FieldAttributes.Private);
		return converterSchemaField;
	}

	/// <summary>
	/// The emitted constructor just copies its one argument into the schema field, so the creator
	/// holds no other state.
	/// </summary>
	private static void DefineFacadeCreatorConstructor(TypeBuilder typeBuilder, FieldBuilder converterSchemaField)
	{
		var creatorConstructorBuilder = typeBuilder.DefineConstructor(
			MethodAttributes.Public,
			CallingConventions.Standard,
			new[]
			{
				typeof(IConcurrentSerializedAsDifferentTypeFamilyFacadePropertyConvertersSchema),
			});
		var constructorIlGenerator = creatorConstructorBuilder.GetILGenerator();

		constructorIlGenerator.Emit(OpCodes.Ldarg_0);
		constructorIlGenerator.Emit(OpCodes.Ldarg_1);
		constructorIlGenerator.Emit(OpCodes.Stfld, converterSchemaField);
		constructorIlGenerator.Emit(OpCodes.Ret);
	}

	/// <summary>
	/// Emits CreateInstance(IReadOnlyFamily) returning IfaceType as a public virtual method, which
	/// lets it implement the interface method by matching name and signature.
	/// </summary>
	private static void DefineCreateInstanceMethod(
		IFamilyFacadeInformationProvider familyDescription,
		TypeBuilder creatorTypeBuilder,
		FieldBuilder converterSchemaField,
		Type facadeImplementationType)
	{
		var methodBuilder = creatorTypeBuilder.DefineMethod(
			"CreateInstance",
			MethodAttributes.Public | MethodAttributes.Virtual | MethodAttributes.HideBySig);
		methodBuilder.SetParameters(typeof(IReadOnlyFamily));
		methodBuilder.SetReturnType(familyDescription.IfaceType);

		// Looks for the public (IReadOnlyFamily, schema) constructor that DefineConstructor
		// emitted; the guard throws if it is not found.
		var instanceConstructor = facadeImplementationType.GetConstructor(
			BindingFlags.Instance | BindingFlags.Public,
			null,
			CallingConventions.HasThis,
			new[]
			{
				typeof(IReadOnlyFamily), typeof(IConcurrentSerializedAsDifferentTypeFamilyFacadePropertyConvertersSchema),
			},
			null);

		Guard.ThrowIf.Variable.IsNull(instanceConstructor, nameof(instanceConstructor));

		var ilGenerator = methodBuilder.GetILGenerator();

		// Pushes the family argument first and then this creator's schema field, matching the
		// constructor's parameter order.
		ilGenerator.Emit(OpCodes.Ldarg_1);
		ilGenerator.Emit(OpCodes.Ldarg_0);
		ilGenerator.Emit(OpCodes.Ldfld, converterSchemaField);
		ilGenerator.Emit(OpCodes.Newobj, instanceConstructor);
		ilGenerator.Emit(OpCodes.Ret);
	}

	private Type GenerateImplementation(IFamilyFacadeInformationProvider familyDescription)
	{
		var newTypeName = GetImplementationTypeName(_moduleBuilder.FullyQualifiedName, familyDescription.IfaceType);
		var baseType = typeof(PredefinedFamilyFacade);
		// The comparer is optional; without the attribute the type implements only the facade
		// interface and inherits Equals.
		var familyFacadeComparerAttribute = familyDescription.IfaceType
			.GetCustomAttribute<FacadeComparerAttribute>();
		var facadeComparer = familyFacadeComparerAttribute?.ComparerType;
		var implementComparerInterface = facadeComparer is not null;
		var interfaces = implementComparerInterface
			? new[]
			{
				familyDescription.IfaceType, typeof(IEquatable<>).MakeGenericType(familyDescription.IfaceType),
			}
			: new[] { familyDescription.IfaceType };
		TypeBuilder typeBuilder;
		IReadOnlyDictionary<FieldBuilder, IFacadePropertyInformationProvider> properties;
		try
		{
			// A failure here, such as a second type with the same name in the shared module, is
			// rethrown with the type name as the message.
			typeBuilder = _moduleBuilder.DefineType(newTypeName, TypeAttributes.Public, baseType, interfaces);
		}
		catch (Exception exc)
		{
			throw new Exception(newTypeName, exc);
		}

		// Backing fields must exist before the constructor is emitted, because its IL stores into
		// them.
		properties = DefineProperties(typeBuilder, familyDescription);

		DefineConstructor(typeBuilder, properties);

		if (implementComparerInterface)
		{
			var methodInfo = GetEqualsMethod(facadeComparer);
			DefineEqualityEqualsMethod(typeBuilder, familyDescription.IfaceType, methodInfo);
			DefineObjectEqualsMethod(typeBuilder, methodInfo);
		}

		var newType = typeBuilder.CreateTypeInfo()?.AsType();

		Guard.ThrowIf.Variable.IsNull(newType, nameof(newType));

		// Static id fields can only be assigned on the created runtime type, and this must happen
		// before any instance is built, since every constructor reads them.
		SetFieldsIdDefaultValues(newType, familyDescription);

		return newType;
	}

	/// <summary>
	/// The comparer must expose exactly one public static Equals; it is later called with (this,
	/// other), so it must take two facade-compatible arguments.
	/// </summary>
	private MethodInfo GetEqualsMethod(Type comparerType)
	{
		var equalsMethodInfo = comparerType.GetMethod(EqualsMethodName, BindingFlags.Static | BindingFlags.Public);

		Guard.ThrowIf.Argument.IsNull(equalsMethodInfo, nameof(equalsMethodInfo));

		return equalsMethodInfo;
	}

	/// <summary>
	/// Public, Final and Virtual make this Equals(IfaceType) an implicit implementation of
	/// IEquatable&lt;IfaceType&gt;.Equals.
	/// </summary>
	private static void DefineEqualityEqualsMethod(
		TypeBuilder typeBuilder,
		Type parameterType,
		MethodInfo comparerEqualsMethod)
	{
		var methodBuilder = typeBuilder.DefineMethod(
			EqualsMethodName,
			MethodAttributes.Public | MethodAttributes.Final | MethodAttributes.Virtual | MethodAttributes.HideBySig);
		methodBuilder.SetParameters(parameterType);
		methodBuilder.SetReturnType(typeof(bool));

		var ilGenerator = methodBuilder.GetILGenerator();

		// Forwards this and the argument unchanged, so any null argument is left for the comparer
		// to handle.
		ilGenerator.Emit(OpCodes.Ldarg_0);
		ilGenerator.Emit(OpCodes.Ldarg_1);
		ilGenerator.Emit(OpCodes.Call, comparerEqualsMethod);
		ilGenerator.Emit(OpCodes.Ret);
	}

	/// <summary>
	/// Emits an override of object.Equals(object) that filters by reference and type before calling
	/// the comparer.
	/// </summary>
	private static void DefineObjectEqualsMethod(
		TypeBuilder typeBuilder,
		MethodInfo comparerEqualsMethod)
	{
		var methodBuilder = typeBuilder.DefineMethod(
			EqualsMethodName,
			MethodAttributes.Public | MethodAttributes.Virtual | MethodAttributes.HideBySig);
		methodBuilder.SetParameters(typeof(object));
		methodBuilder.SetReturnType(typeof(bool));

		var ilGenerator = methodBuilder.GetILGenerator();

		var referenceEqualsLabel = ilGenerator.DefineLabel();
		var objectNotNullButNotTyped = ilGenerator.DefineLabel();

		ilGenerator.Emit(OpCodes.Ldarg_0);
		ilGenerator.Emit(OpCodes.Ldarg_1);
		// Same reference returns true at once without calling the comparer.
		ilGenerator.Emit(OpCodes.Beq_S, referenceEqualsLabel);

		ilGenerator.Emit(OpCodes.Ldarg_1);
		// isinst against the type under construction yields null for null or foreign objects,
		// which then return false.
		ilGenerator.Emit(OpCodes.Isinst, typeBuilder.UnderlyingSystemType);
		ilGenerator.Emit(OpCodes.Brfalse_S, objectNotNullButNotTyped);

		ilGenerator.Emit(OpCodes.Ldarg_0);
		ilGenerator.Emit(OpCodes.Ldarg_1);
		// Only instances of the generated type reach the comparer.
		ilGenerator.Emit(OpCodes.Call, comparerEqualsMethod);
		ilGenerator.Emit(OpCodes.Ret);

		ilGenerator.MarkLabel(referenceEqualsLabel);
		ilGenerator.Emit(OpCodes.Ldc_I4_1);
		ilGenerator.Emit(OpCodes.Ret);

		ilGenerator.MarkLabel(objectNotNullButNotTyped);
		ilGenerator.Emit(OpCodes.Ldc_I4_0);
		ilGenerator.Emit(OpCodes.Ret);
	}

	/// <summary>
	/// Requires exactly one of the two interfaces: neither and both are each rejected with
	/// InvalidOperationException.
	/// </summary>
	private void ThrowIfIsNotAssignableToSingleOrMultipleFamilyFacade(Type type)
	{
		if (!typeof(ISingleFamilyFacade).IsAssignableFrom(type) &&
		    !typeof(IMultipleFamilyFacade).IsAssignableFrom(type))
		{
			throw new InvalidOperationException(
				$"Type {type} is not assignable to {nameof(ISingleFamilyFacade)} interface or {nameof(IMultipleFamilyFacade)} interface");
		}

		if (typeof(ISingleFamilyFacade).IsAssignableFrom(type) &&
		    typeof(IMultipleFamilyFacade).IsAssignableFrom(type))
		{
			throw new InvalidOperationException(
				$"Type {type} is assignable to {nameof(ISingleFamilyFacade)} interface and {nameof(IMultipleFamilyFacade)} interface at the same time");
		}
	}

	private void SetFieldsIdDefaultValues(
		Type newType,
		IFamilyFacadeInformationProvider familyDescription)
	{
		// Each lookup depends on GetFieldIdName producing the same name CreateFieldId used; a
		// missing field makes the guard throw.
		foreach (var property in familyDescription.FacadePropertiesInfo)
		{
			var fieldInfo = newType.GetField(
				GetFieldIdName(property.PropertyInfo.Name),
				BindingFlags.NonPublic | BindingFlags.Static);
			Guard.ThrowIf.Variable.IsNull(fieldInfo, nameof(fieldInfo));
			fieldInfo.SetValue(null, property.PropertyId);
		}
	}

	private void DefineConstructor(
		TypeBuilder typeBuilder,
		IReadOnlyDictionary<FieldBuilder, IFacadePropertyInformationProvider> properties)
	{
		// The base is PredefinedFamilyFacade, whose non-public (IReadOnlyFamily) instance
		// constructor must exist or the guard throws.
		var baseConstructor = typeBuilder.BaseType?.GetConstructor(
			BindingFlags.Instance | BindingFlags.NonPublic,
			null,
			new[] { typeof(IReadOnlyFamily), },
			null);

		Guard.ThrowIf.Variable.IsNull(baseConstructor, nameof(baseConstructor));

		var constructorBuilder = typeBuilder.DefineConstructor(
			MethodAttributes.Public,
			CallingConventions.Standard,
			new[]
			{
				typeof(IReadOnlyFamily),
				typeof(IConcurrentSerializedAsDifferentTypeFamilyFacadePropertyConvertersSchema),
			});
		var ilGenerator = constructorBuilder.GetILGenerator();
		// The base constructor runs with the family before any property field is assigned.
		ilGenerator.Emit(OpCodes.Ldarg_0);
		ilGenerator.Emit(OpCodes.Ldarg_1);
		ilGenerator.Emit(OpCodes.Call, baseConstructor);
		GeneratePropertySetCode(typeBuilder, ilGenerator, properties);
		ilGenerator.Emit(OpCodes.Ret);
	}

	/// <summary>
	/// Generates code for the constructor.
	/// </summary>
	private void GeneratePropertySetCode(
		TypeBuilder typeBuilder,
		ILGenerator ilGenerator,
		IReadOnlyDictionary<FieldBuilder, IFacadePropertyInformationProvider> properties)
	{
		// For each property the emitted sequence is: this, family, static id, then
		// EvaluateProperty<TSerialized>(id), an optional conversion and a stfld. For example, a
		// property of type X serialized as string calls EvaluateProperty<string> and then
		// converter<string, X>.
		foreach (var (propertyField, propertyDescription) in properties)
		{
			var propertyName = propertyDescription.PropertyInfo.Name;
			var propertyType = propertyDescription.PropertyInfo.PropertyType;
			var serializedPropertyType = propertyDescription.SerializedValueType;

			// The static id field is defined here but holds its value only after
			// SetFieldsIdDefaultValues runs on the created type.
			var fieldBuilder = CreateFieldId(typeBuilder, propertyName);

			var familyGetPropertyGenericMethod = typeof(IReadOnlyFamily)
				.GetMethod(nameof(IReadOnlyFamily.EvaluateProperty))
				?.MakeGenericMethod(serializedPropertyType);

			Guard.ThrowIf.Variable.IsNull(familyGetPropertyGenericMethod, nameof(familyGetPropertyGenericMethod));

			// this is pushed first so it remains under the computed value for the final stfld.
			ilGenerator.Emit(OpCodes.Ldarg_0);

			ilGenerator.Emit(OpCodes.Ldarg_1);

			ilGenerator.Emit(OpCodes.Ldsfld, fieldBuilder);

			ilGenerator.Emit(OpCodes.Callvirt, familyGetPropertyGenericMethod);

			if (propertyType != serializedPropertyType)
			{
				var convertSerializedValueToProperty = typeof(ConcurrentFamilyFacadeImplementationGenerator)
					.GetMethod(
						nameof(ConvertSerializedValueToProperty),
						BindingFlags.Instance | BindingFlags.NonPublic)
					?.MakeGenericMethod(serializedPropertyType, propertyType);

				Guard.ThrowIf.Variable.IsNull(convertSerializedValueToProperty, nameof(convertSerializedValueToProperty));

				// Invoked through reflection because the two type arguments are only known at
				// runtime; the generic method only emits IL into the shared generator.
				convertSerializedValueToProperty.Invoke(this, new object[] { ilGenerator });
			}

			ilGenerator.Emit(OpCodes.Stfld, propertyField);
		}
	}

	/// <summary>
	/// Expects the serialized value on the evaluation stack and leaves the converted property value
	/// in its place.
	/// </summary>
	private void ConvertSerializedValueToProperty<TSerializedValue, TProperty>(ILGenerator ilGenerator)
	{
		var serializedValueLocalVariable = ilGenerator.DeclareLocal(typeof(TSerializedValue));

		// The value is parked in a local because the converter instance has to be on the stack
		// below its argument.
		ilGenerator.Emit(OpCodes.Stloc, serializedValueLocalVariable);

		var getConverterMethod = typeof(IConcurrentSerializedAsDifferentTypeFamilyFacadePropertyConvertersSchema)
			.GetMethod(nameof(IConcurrentSerializedAsDifferentTypeFamilyFacadePropertyConvertersSchema.GetConverter))
			?.MakeGenericMethod(typeof(TSerializedValue), typeof(TProperty));

		Guard.ThrowIf.Variable.IsNull(getConverterMethod, nameof(getConverterMethod));

		// Ldarg_2 here is the schema parameter of the generated facade constructor, not a
		// parameter of this method.
		ilGenerator.Emit(OpCodes.Ldarg_2);
		ilGenerator.Emit(OpCodes.Callvirt, getConverterMethod);

		var convertMethod = typeof(ISerializedAsDifferentTypeFamilyFacadePropertyConverter<TSerializedValue, TProperty>)
			.GetMethod(
				nameof(ISerializedAsDifferentTypeFamilyFacadePropertyConverter<TSerializedValue, TProperty>
					.FromSerializedValue));
		Guard.ThrowIf.Variable.IsNull(convertMethod, nameof(convertMethod));
		ilGenerator.Emit(OpCodes.Ldloc, serializedValueLocalVariable);
		// FromSerializedValue's result replaces the serialized value, ready for the caller's
		// stfld.
		ilGenerator.Emit(OpCodes.Callvirt, convertMethod);
	}

	/// <summary>
	/// One private static DataValueFieldId per property, shared by every instance of the generated
	/// type.
	/// </summary>
	private FieldBuilder CreateFieldId(TypeBuilder typeBuilder, string propName)
	{
		return typeBuilder.DefineField(
			GetFieldIdName(propName),
			typeof(DataValueFieldId),
			FieldAttributes.Private | FieldAttributes.Static);
	}

	private IReadOnlyDictionary<FieldBuilder, IFacadePropertyInformationProvider> DefineProperties(
		TypeBuilder typeBuilder,
		IFamilyFacadeInformationProvider familyDescription)
	{
		// The dictionary key is the backing field, and each value is the description used to emit
		// that field's initialization.
		var result = new Dictionary<FieldBuilder, IFacadePropertyInformationProvider>();

		foreach (var property in familyDescription.FacadePropertiesInfo)
		{
			var field = DefineProperty(typeBuilder, property);
			result.Add(field, property);
		}

		return result;
	}

	/// <summary>
	/// For example, property Name gets the id field Name_FieldId and the backing field Name_Field.
	/// </summary>
	private string GetFieldIdName(string propName)
		=> $"{propName}_FieldId";

	private string GetFieldName(string propName)
		=> $"{propName}_Field";

	/// <summary>
	/// Creates a backing field and a property for the type.
	/// </summary>
	/// <param name="typeBuilder">A type description</param>
	/// <param name="facadePropertyDescription">A facade property description</param>
	/// <returns>A backing field</returns>
	private FieldBuilder DefineProperty(
		TypeBuilder typeBuilder,
		IFacadePropertyInformationProvider facadePropertyDescription)
	{
		var propertyType = facadePropertyDescription.PropertyInfo.PropertyType;
		var propertyName = facadePropertyDescription.PropertyInfo.Name;

		// The backing field has the property's declared type, so converted values must already
		// match that type before stfld.
		var field = typeBuilder.DefineField(
			GetFieldName(propertyName),
			propertyType,
			FieldAttributes.Private);

		var prop = typeBuilder.DefineProperty(
			propertyName,
			PropertyAttributes.None,
			CallingConventions.HasThis,
			propertyType,
			null);

		// Virtual with HideBySig lets the getter implement the interface property; no setter is
		// emitted, so the value is fixed by the constructor.
		const MethodAttributes getSetAttr = MethodAttributes.Public |
		                                    MethodAttributes.Virtual |
		                                    MethodAttributes.HideBySig;

		var getPropMthdBldr = typeBuilder.DefineMethod(
			$"get_{propertyName}",
			getSetAttr,
			propertyType,
			Type.EmptyTypes);
		var getIlGen = getPropMthdBldr.GetILGenerator();
		getIlGen.Emit(OpCodes.Ldarg_0);
		getIlGen.Emit(OpCodes.Ldfld, field);
		getIlGen.Emit(OpCodes.Ret);

		prop.SetGetMethod(getPropMthdBldr);

		return field;
	}

	/// <summary>
	/// For example, IPump yields "&lt;module name&gt;.PumpFacadeImplementation", and the creator
	/// gets "InstanceCreator" appended.
	/// </summary>
	private string GetImplementationTypeName(string assemblyName, Type interfaceType)
	{
		var substantialName = GetSubstantialName(interfaceType);
		return $"{assemblyName}.{substantialName}FacadeImplementation";
	}

	private string GetSubstantialName(Type interfaceType)
	{
		// Removes one leading "I" when present; other names are used unchanged.
		return !interfaceType.Name.StartsWith(
			"I",
			StringComparison.CurrentCulture)
			? interfaceType.Name
			: interfaceType.Name[1..];
	}
}
