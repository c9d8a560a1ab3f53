/*
 * Generates, at run time, one class per distinct list of expression parameter types, together with
 * a compiled factory for its instances, and caches both. GenerateType checks the cache. On a miss,
 * CreateType defines a uniquely named type in a shared dynamic module. It adds three private
 * fields, a constructor that fills them, a generic conversion method, one method per custom
 * function and one typed getter per parameter, and then bakes the type. CompileCreator is invoked
 * through reflection because the type exists only after baking. It compiles a constructor call
 * that captures the functions and converters, so the returned delegate needs only a context.
 * Generated members read the context, function list and converters from the instance fields at
 * call time.
 */
using System.ComponentModel;
using System.Reflection;
using System.Reflection.Emit;
using System.Collections.Concurrent;
using System.Linq.Expressions;
using Galmeria.Core.Container.Attributes;
using Galmeria.Core.Container.LifetimeScopes;
using Galmeria.Core.Container.RegistrationValidation;
using Galmeria.ExpressionEvaluator;
using Galmeria.Collections.WriteProtected.Constant.List;
using Galmeria.Collections.WriteProtected.ReadOnly.List;
using Galmeria.StructLinq;
using System.Diagnostics.CodeAnalysis;

namespace Galmeria.ExpressionEvaluator.Implementation
{
	[Localizable(false)]
	[InstancePerMatchingLifetimeScope(typeof(IApplicationLifetimeTag))]
	internal sealed class ConcurrentTypeBuilder : IConcurrentTypeBuilder
	{
		/// <summary>
		/// Constructor argument order shared by EmitConstructor (ldarg.1 to ldarg.3 go to context,
		/// functions, converters) and by CompileCreator's constructor lookup and lambda parameters,
		/// so all three must change together.
		/// </summary>
		private static readonly Type[] CtorParams = new[]
		{
			typeof(ExpressionEvaluationContext),
			typeof(IReadOnlyList<ICustomFunction>),
			typeof(ValueTypeConvertersCollection)
		};

		/// <summary>
		/// Getter of ParameterValues, which each generated property calls on the instance's stored
		/// context; if it cannot be found, the type initializer throws on first use of the class.
		/// </summary>
		private static readonly MethodInfo ParameterValuesAccessor =
			(typeof(ExpressionEvaluationContext).GetProperty(nameof(ExpressionEvaluationContext.ParameterValues))?.GetMethod)
			?? throw new InvalidOperationException("Cannot initialize ParameterValuesAccessor");

		/// <summary>
		/// Open generic CompileCreator, closed over the freshly baked type in CreateType, since
		/// that type has no compile-time name.
		/// </summary>
		private static readonly MethodInfo CreatorCompilerMethod
			= typeof(ConcurrentTypeBuilder)
			  .GetMethod(nameof(CompileCreator), BindingFlags.NonPublic | BindingFlags.Static) ??
			  throw new InvalidOperationException("Cannot initialize CreatorCompilerMethod");

		/// <summary>
		/// Indexer of the ConstantList struct, emitted with call on an address rather than
		/// callvirt.
		/// </summary>
		private static readonly MethodInfo ParameterValueIndexer =
			typeof(ConstantList<object>).GetMethod("get_Item")
			?? throw new InvalidOperationException("Cannot initialize ParameterValueIndexer");

		/// <summary>
		/// Interface indexer used with callvirt to fetch a custom function from the
		/// _customFunctions field by position.
		/// </summary>
		private static readonly MethodInfo ValueIndexingOperator =
			typeof(IReadOnlyList<object>).GetMethod("get_Item")
			?? throw new InvalidOperationException("Cannot initialize ValueIndexingOperator");

		/// <summary>
		/// Open generic Convert taking a context argument, closed over the generated method's TIn
		/// and TOut in EmitMethodForCustomConversion.
		/// </summary>
		private static readonly MethodInfo GenericConversionMethod =
			TypeMemberAccessHelper.GetGenericConvertMethodWithContextArgument(
				typeof(ValueTypeConvertersCollection),
				"Convert"
			);


		/// <summary>
		/// Every generated type is defined in this one module; GetTypeBuilder locks on it around
		/// DefineType.
		/// </summary>
		private readonly ModuleBuilder _moduleBuilder;

		/// <summary>
		/// Keyed only by the context's parameter types; each entry holds the baked type and its
		/// instance factory.
		/// </summary>
		private readonly ConcurrentDictionary<TypesCollection, (Type GeneratedType, Func<ExpressionEvaluationContext, object> Creator)> _typeCache = new ();
		private readonly IConcurrentPropertyNameProvider _propertyNameProvider;

		public ConcurrentTypeBuilder(IConcurrentPropertyNameProvider propertyNameProvider)
		{
			Guard.ThrowIf.Argument.IsNull(propertyNameProvider);
			_propertyNameProvider = propertyNameProvider;

			// One dynamic assembly per builder instance; Run access keeps it in memory only, with
			// no saving to disk.
			var asmName = new AssemblyName("DynamicTypesAssembly");
			var assemblyBuilder = AssemblyBuilder.DefineDynamicAssembly(asmName, AssemblyBuilderAccess.Run);
			_moduleBuilder = assemblyBuilder.DefineDynamicModule("DynamicFormulaTypes.dll");
		}

		public Type GenerateType(
			ExpressionEvaluationContext evaluationContext,
			ReadOnlyList<ICustomFunction> customFunctions,
			ValueTypeConvertersCollection convertersCollection,
			string customConversionMethodName,
			out Func<ExpressionEvaluationContext, object> creator
		)
		{
			Guard.ThrowIf.Argument.IsStructNotInitialized(customFunctions.IsValid, nameof(customFunctions));
			Guard.ThrowIf.Argument.IsNull(customConversionMethodName);
			Guard.ThrowIf.Argument.IsNull(convertersCollection);
			Guard.ThrowIf.Argument.IsNull(evaluationContext);

			var key = new TypesCollection(evaluationContext.ParameterTypes);
			var funcsLocal = customFunctions.AsReadOnly();
			// Under contention GetOrAdd may run CreateType more than once for a key, each run
			// defining another type, but only one pair is stored and returned to every caller.
			var result = _typeCache.GetOrAdd(key, _ => CreateType(evaluationContext, funcsLocal, convertersCollection, customConversionMethodName));
			creator = result.Creator;
			return result.GeneratedType;
		}

		private (Type, Func<ExpressionEvaluationContext, object>) CreateType(
			ExpressionEvaluationContext evaluationContext,
			IReadOnlyList<ICustomFunction> customFunctions,
			ValueTypeConvertersCollection convertersCollection,
			string customConversionMethodName
		)
		{
			// Fields must exist before the constructor and methods that load them are emitted, and
			// CreateTypeInfo comes last because no members can be added after baking.
			var typeBuilder = GetTypeBuilder();
			var fields = EmitFields(typeBuilder);
			EmitConstructor(typeBuilder, fields);
			EmitMethodForCustomConversion(typeBuilder, customConversionMethodName, fields);
			EmitMethodsForCustomFunctions(typeBuilder, customFunctions, fields);
			EmitPropertiesForExpressionParameters(typeBuilder, evaluationContext, fields, _propertyNameProvider);
			var generatedType = typeBuilder.CreateTypeInfo()?.AsType();
			Guard.ThrowIf.Variable.IsNull(generatedType);

			// Invoke returns object; the cast works because Func is covariant in its result and
			// the generated type is a class.
			var stateCreator = (Func<ExpressionEvaluationContext, object>?)CreatorCompilerMethod
					.MakeGenericMethod(generatedType)
					.Invoke(null, new object[] { customFunctions, convertersCollection });
			Guard.ThrowIf.Variable.IsNull(stateCreator);

			return (generatedType, stateCreator);
		}

		private static Func<ExpressionEvaluationContext, TState> CompileCreator<[DynamicallyAccessedMembers(DynamicallyAccessedMemberTypes.PublicConstructors)]TState>(
			IReadOnlyList<ICustomFunction> customFunctions,
			ValueTypeConvertersCollection convertersCollection
		)
		{
			// Type.GetConstructor(Type[]) finds public instance constructors; the emitted access
			// bits combine to Public, so this lookup succeeds.
			var constructor = typeof(TState).GetConstructor(CtorParams);
			Guard.ThrowIf.Variable.IsNull(constructor);

			var parameters = CtorParams
				.Select(type => Expression.Parameter(type))
				.ToArray();

			// Builds (context, functions, converters) => new TState(context, functions,
			// converters), with the parameters in CtorParams order.
			var expr = Expression.Lambda<Func<ExpressionEvaluationContext, IReadOnlyList<ICustomFunction>, ValueTypeConvertersCollection, TState>>(
				Expression.New(constructor, parameters.Cast<Expression>()), parameters
			);

			var createFunc = expr.Compile();
			// The functions and converters are fixed at creation, so every instance made by this
			// delegate shares the ones passed for the first miss of this key.
			return context => createFunc(context, customFunctions, convertersCollection);
		}

		private TypeBuilder GetTypeBuilder()
		{
			// A fresh Guid keeps names unique within the shared module, even when concurrent
			// misses build types for the same key.
			var typeName = $"DynamicType{Guid.NewGuid()}";
			TypeBuilder? typeBuilder;
			// Serializes DefineType calls on the shared module from concurrent cache misses.
			lock (_moduleBuilder)
				typeBuilder = _moduleBuilder.DefineType(
					typeName,
					TypeAttributes.Public | TypeAttributes.Class | TypeAttributes.AutoClass | TypeAttributes.BeforeFieldInit,
					null
				);

			Guard.ThrowIf.Variable.IsNull(typeBuilder);
			return typeBuilder;
		}


		/// <returns>(_context, _functions, _convertersCollection) </returns>
		private static TypeFields EmitFields(TypeBuilder typeBuilder)
		{
			var convertersCollectionFld =
				typeBuilder.DefineField(
					"_convertersCollection",
					typeof(ValueTypeConvertersCollection),
					FieldAttributes.Private
				);

			var functionsField = typeBuilder.DefineField("_customFunctions", typeof(IReadOnlyList<ICustomFunction>), FieldAttributes.Private);
			var contextField = typeBuilder.DefineField("_evaluationContext", typeof(ExpressionEvaluationContext), FieldAttributes.Private);
			return new TypeFields(contextField, functionsField, convertersCollectionFld);
		}


		private static void EmitConstructor(TypeBuilder typeBuilder, TypeFields typeFields)
		{
			// Family (4) OR FamANDAssem (2) gives 6, the Public access value, which is the same
			// for the getters and methods below.
			var constructorBuilder =
				typeBuilder.DefineConstructor(
					MethodAttributes.Family | MethodAttributes.SpecialName | MethodAttributes.RTSpecialName | MethodAttributes.FamANDAssem,
					CallingConventions.Standard,
					CtorParams
				);

			var ilGenerator = constructorBuilder.GetILGenerator();
			var objCtor = typeof(object).GetConstructor(Type.EmptyTypes);
			Guard.ThrowIf.Variable.IsNull(objCtor);
			// Runs object's constructor on the new instance before storing the three arguments
			// into their fields.
			ilGenerator.Emit(OpCodes.Ldarg_0);
			ilGenerator.Emit(OpCodes.Call, objCtor);
			ilGenerator.Emit(OpCodes.Ldarg_0);
			ilGenerator.Emit(OpCodes.Ldarg_1);
			ilGenerator.Emit(OpCodes.Stfld, typeFields.ContextField);
			ilGenerator.Emit(OpCodes.Ldarg_0);
			ilGenerator.Emit(OpCodes.Ldarg_2);
			ilGenerator.Emit(OpCodes.Stfld, typeFields.FunctionsField);
			ilGenerator.Emit(OpCodes.Ldarg_0);
			ilGenerator.Emit(OpCodes.Ldarg_3);
			ilGenerator.Emit(OpCodes.Stfld, typeFields.ConvertersField);
			ilGenerator.Emit(OpCodes.Ret);
		}


		private static void EmitPropertiesForExpressionParameters(
			TypeBuilder typeBuilder,
			ExpressionEvaluationContext evaluationContext,
			TypeFields typeFields,
			IConcurrentPropertyNameProvider propertyNameProvider
		)
		{
			// Runs to ParameterValues.Count and indexes ParameterTypes with the same counter, so
			// ParameterTypes needs at least that many entries; index 0 becomes the property named
			// GetPropertyName(0).
			for (var valueNum = 0; valueNum < evaluationContext.ParameterValues.Count; valueNum++)
				CreateProperty(
					typeBuilder,
					typeFields,
					propertyNameProvider.GetPropertyName(valueNum),
					evaluationContext.ParameterTypes[valueNum],
					valueNum
				);
		}

		private static void CreateProperty(
			TypeBuilder typeBuilder,
			TypeFields typeFields,
			string propertyName,
			Type propertyType,
			int valueNum
		)
		{
			var propertyBuilder = typeBuilder.DefineProperty(propertyName, PropertyAttributes.HasDefault, propertyType, null);
			Guard.ThrowIf.Variable.IsNull(propertyBuilder);

			var getMethod = typeBuilder.DefineMethod(
				"get_" + propertyName,
				MethodAttributes.Family | MethodAttributes.SpecialName | MethodAttributes.HideBySig | MethodAttributes.FamANDAssem,
				propertyType,
				Type.EmptyTypes
			);

			var getIlGenerator = getMethod.GetILGenerator();
			getIlGenerator.Emit(OpCodes.Ldarg_0);
			getIlGenerator.Emit(OpCodes.Ldfld, typeFields.ContextField);
			// Values are read from the instance's own context when the getter runs, not from the
			// context used here during generation.
			getIlGenerator.Emit(OpCodes.Callvirt, ParameterValuesAccessor);
			// ParameterValues is a ConstantList struct: its indexer is called on the address of a
			// local copy.
			var parameterValues = getIlGenerator.DeclareLocal(typeof(ConstantList<object>));
			getIlGenerator.Emit(OpCodes.Stloc, parameterValues);
			getIlGenerator.Emit(OpCodes.Ldloca, parameterValues);
			// The parameter's position is baked in as a constant index.
			getIlGenerator.Emit(OpCodes.Ldc_I4, valueNum);
			getIlGenerator.Emit(OpCodes.Call, ParameterValueIndexer);
			// For example, an int parameter gets unbox.any and a string parameter gets castclass;
			// a stored value of another type throws InvalidCastException.
			getIlGenerator.Emit(propertyType.IsValueType ? OpCodes.Unbox_Any : OpCodes.Castclass, propertyType);
			getIlGenerator.Emit(OpCodes.Ret);

			propertyBuilder.SetGetMethod(getMethod);
		}


		private static void EmitMethodsForCustomFunctions(TypeBuilder typeBuilder, IReadOnlyList<ICustomFunction> functions, TypeFields typeFields)
		{
			// The position cnt becomes a baked index into _customFunctions, so instances must hold
			// a list in the same order as at generation.
			for (var cnt = 0; cnt < functions.Count; cnt++)
				CreateMethod(typeBuilder, functions[cnt], typeFields, cnt);
		}


		private static void CreateMethod(
			TypeBuilder typeBuilder,
			ICustomFunction function,
			TypeFields typeFields,
			int funcNum
		)
		{
			// Single throws if the concrete type has zero public methods named Evaluate or more
			// than one, overloads included.
			var functionEvaluateMethod = function.GetType().GetMethods().Single(m => string.Equals(m.Name, "Evaluate", StringComparison.Ordinal));
			var parameterTypes = function.ParameterTypes;
			var returnType = function.ReturnType;
			Guard.ThrowIf.Variable.IsNull(parameterTypes);
			Guard.ThrowIf.Variable.IsNull(returnType);


			// The generated method mirrors the function's name, parameter types and return type.
			var methodBuilder = typeBuilder.DefineMethod(
				function.Name,
				MethodAttributes.Family | MethodAttributes.HideBySig | MethodAttributes.FamANDAssem,
				returnType,
				parameterTypes
			);

			var mthILGenerator = methodBuilder.GetILGenerator();

			// Fetches this function from the stored list by index and casts it to its concrete
			// type before the virtual call.
			mthILGenerator.Emit(OpCodes.Ldarg_0);
			mthILGenerator.Emit(OpCodes.Ldfld, typeFields.FunctionsField);
			mthILGenerator.Emit(OpCodes.Ldc_I4, funcNum);
			mthILGenerator.Emit(OpCodes.Callvirt, ValueIndexingOperator);
			mthILGenerator.Emit(OpCodes.Castclass, function.GetType());
			// параметры
			mthILGenerator.Emit(OpCodes.Ldarg_0);
			mthILGenerator.Emit(OpCodes.Ldfld, typeFields.ContextField);
			for (var cnt = 1; cnt <= parameterTypes.Length; cnt++)
				mthILGenerator.Emit(OpCodes.Ldarg_S, cnt);

			mthILGenerator.Emit(OpCodes.Callvirt, functionEvaluateMethod);

			mthILGenerator.Emit(OpCodes.Ret);
		}

		private static void EmitMethodForCustomConversion(TypeBuilder typeBuilder, string conversionMethodName, TypeFields typeFields)
		{
			// Emits TOut Name<TIn, TOut>(TIn value); the signature is set after the generic
			// parameters exist, because it refers to them.
			var methodBuilder = typeBuilder.DefineMethod(
				conversionMethodName,
				MethodAttributes.Family | MethodAttributes.HideBySig | MethodAttributes.FamANDAssem
			);

			var generics = methodBuilder.DefineGenericParameters("TIn", "TOut");
			methodBuilder.SetSignature(generics[1], null, null, new Type[] { generics[0] }, null, null);
			var convertMethod = GenericConversionMethod.MakeGenericMethod(generics[0], generics[1]);

			var mthILGenerator = methodBuilder.GetILGenerator();
			// Pushes the converter collection, the stored context and the value in that order,
			// matching the closed Convert method.
			mthILGenerator.Emit(OpCodes.Ldarg_0);
			mthILGenerator.Emit(OpCodes.Ldfld, typeFields.ConvertersField);
			mthILGenerator.Emit(OpCodes.Ldarg_0);
			mthILGenerator.Emit(OpCodes.Ldfld, typeFields.ContextField);
			mthILGenerator.Emit(OpCodes.Ldarg_1);
			mthILGenerator.Emit(OpCodes.Call, convertMethod);
			mthILGenerator.Emit(OpCodes.Ret);
		}


		/// <summary>
		/// Field handles passed from EmitFields to every emitter that loads or stores them.
		/// </summary>
		private readonly record struct TypeFields(
			FieldInfo ContextField,
			FieldInfo FunctionsField,
			FieldInfo ConvertersField
		);
	}
}
