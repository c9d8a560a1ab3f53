/*
 * Generates small sealed classes at run time in one dynamic assembly. Property accessors implement
 * IEmitPropAccessor, and their SetValue and GetValue call a property's setter and getter directly.
 * Creators implement IEmitCreator, and their Create calls a parameterless constructor.
 * InitializeAssembly must run before either emit method, since both define types in the module it
 * creates. When the source type or the accessor method is not public, the generated code passes
 * the call to ObjPropertyAccessor's reflection methods. When the accessor is missing, the
 * generated method throws AccessorException.
 */
using System;
using System.Reflection;
using System.Reflection.Emit;
using System.Threading;

namespace Galmeria.Acad.Emit
{
    internal class EmitService
    {
        private readonly string _assemblyName;
        private AssemblyBuilder _assemblyBuilder;
        private ModuleBuilder _moduleBuilder;
        /// <summary>
        /// Shared by both emit methods and incremented with Interlocked, so type names get distinct
        /// suffixes 1, 2, 3 and so on across accessors and creators.
        /// </summary>
        private int _typeCounter;

        public EmitService(string assemblyName)
        {
            _assemblyName = assemblyName;
        }

        /// <summary>
        /// Calling this again replaces both builders, and types emitted afterwards go into the new
        /// assembly.
        /// </summary>
        public void InitializeAssembly()
        {
            AppDomain appDomain = Thread.GetDomain();
            var assemblyName = new AssemblyName {Name = _assemblyName, Version = new Version("1.0.0.0")};
            // RunAndSave lets the emitted types run in this domain and also lets the assembly be
            // saved to disk under the module's file name.
            _assemblyBuilder = appDomain.DefineDynamicAssembly(assemblyName,
                                                               AssemblyBuilderAccess.RunAndSave);
            // Create the module.
            _moduleBuilder = _assemblyBuilder.DefineDynamicModule(_assemblyName, _assemblyName + ".dll");
        }

        public Type EmitType(Type sourceType, PropertyInfo propInfo)
        {
            // The type name joins the source type name, the property name and a counter, so each
            // emitted type name is unique within the module.
            TypeBuilder typeBuider = _moduleBuilder.DefineType("Accessor" + sourceType.Name + propInfo.Name + "_" +
                                                               Interlocked.Increment(ref _typeCounter),
                                                               TypeAttributes.Public | TypeAttributes.Sealed, null,
                                                               new[] {typeof (IEmitPropAccessor)});
            typeBuider.AddInterfaceImplementation(typeof (IEmitPropAccessor));

            // Adds a public parameterless constructor that chains to Object's constructor.
            BuildConstructor(typeBuider);

            // Both accessor methods are added before CreateType, which completes the type's
            // definition and returns the runtime Type.
            GenSetMethod(sourceType, propInfo, typeBuider);
            GenGetMethod(sourceType, propInfo, typeBuider);
            return typeBuider.CreateType();
        }

        public Type EmitCreator(Type sourceType)
        {
            TypeBuilder typeBuider = _moduleBuilder.DefineType("Creator" + sourceType.Name + "_" +
                                                               Interlocked.Increment(ref _typeCounter),
                                                               TypeAttributes.Public | TypeAttributes.Sealed, null,
                                                               new[] {typeof (IEmitCreator)});
            typeBuider.AddInterfaceImplementation(typeof (IEmitCreator));

            BuildConstructor(typeBuider);

            // Family (4) combined with FamANDAssem (2) gives 6, which is the value of
            // MethodAttributes.Public. With Virtual, the method is public and virtual and matches
            // the interface method by name and signature.
            MethodBuilder setMethod = typeBuider.DefineMethod("Create",
                                                              MethodAttributes.Virtual |
                                                              MethodAttributes.Family |
                                                              MethodAttributes.FamANDAssem,
                                                              typeof (object), new Type[0]);
            ILGenerator il = setMethod.GetILGenerator();
            il.DeclareLocal(typeof (object));

            // sourceType needs a public parameterless constructor; otherwise GetConstructor
            // returns null.
            ConstructorInfo objCreator = sourceType.GetConstructor(new Type[0]);
            il.Emit(OpCodes.Newobj, objCreator);
            // The new object is stored in the declared local, loaded back and returned as object.
            il.Emit(OpCodes.Stloc_0);
            il.Emit(OpCodes.Ldloc_0);
            il.Emit(OpCodes.Ret);
            return typeBuider.CreateType();
        }

        /// <summary>
        /// DefineType was given a null parent, so Object's constructor is the base constructor
        /// called on each new instance.
        /// </summary>
        private void BuildConstructor(TypeBuilder typeBuider)
        {
            ConstructorBuilder constrBuilder = typeBuider.DefineConstructor(MethodAttributes.Public,
                                                                            CallingConventions.Standard,
                                                                            new Type[0]);
            ILGenerator il = constrBuilder.GetILGenerator();
            il.Emit(OpCodes.Ldarg_0);
            Type type = Type.GetType("System.Object");
            ConstructorInfo baseCtor = type.GetConstructor(new Type[0]);
            il.Emit(OpCodes.Call, baseCtor);
            il.Emit(OpCodes.Ret);
        }

        private static void GenGetMethod(Type sourceType, PropertyInfo propInfo, TypeBuilder typeBuider)
        {
            MethodBuilder setMethod = typeBuider.DefineMethod("GetValue",
                                                              MethodAttributes.Virtual |
                                                              MethodAttributes.Family |
                                                              MethodAttributes.FamANDAssem,
                                                              typeof (object), new[] {typeof (object)});
            ILGenerator il = setMethod.GetILGenerator();
            if (propInfo.CanRead)
            {
                MethodInfo getterMeth = propInfo.GetGetMethod(true);
                // The getter is called directly only when the source type is visible outside its
                // assembly and the getter is public. Otherwise the object and property name go to
                // ObjPropertyAccessor.GetValue, which looks the property up by reflection on each
                // call.
                if (!sourceType.IsVisible || !getterMeth.IsPublic)
                {
                    il.Emit(OpCodes.Ldarg_1);
                    il.Emit(OpCodes.Ldstr, propInfo.Name);
                    MethodInfo setMethodInfo = typeof (ObjPropertyAccessor).GetMethod("GetValue");
                    il.Emit(OpCodes.Call, setMethodInfo);
                    il.Emit(OpCodes.Ret);
                    return;
                }
                il.DeclareLocal(typeof (object));
                il.Emit(OpCodes.Ldarg_1);
                // The incoming object is cast to the source type, so an object of another type
                // throws InvalidCastException.
                il.Emit(OpCodes.Castclass, sourceType);
                il.Emit(OpCodes.Callvirt, getterMeth);

                // Value-type results are boxed to fit the object return type, so an int property
                // yields a boxed Int32.
                if (propInfo.PropertyType.IsValueType)
                {
                    il.Emit(OpCodes.Box, propInfo.PropertyType);
                }

                il.Emit(OpCodes.Stloc_0);
                il.Emit(OpCodes.Ldloc_0);
                il.Emit(OpCodes.Ret);
            }
            else
            {
                // A property without a getter still gets a GetValue, which throws
                // AccessorException on every call.
                il.DeclareLocal(typeof (object));
                ConstructorInfo objCreator = typeof (AccessorException).GetConstructor(new Type[0]);
                il.Emit(OpCodes.Newobj, objCreator);
                il.Emit(OpCodes.Throw);
            }
        }

        private static void GenSetMethod(Type sourceType, PropertyInfo propInfo, TypeBuilder typeBuider)
        {
            MethodBuilder setMethod = typeBuider.DefineMethod("SetValue",
                                                              MethodAttributes.Virtual |
                                                              MethodAttributes.Family |
                                                              MethodAttributes.FamANDAssem,
                                                              null,
                                                              new[] {typeof (object), typeof (object)});
            ILGenerator il = setMethod.GetILGenerator();
            if (propInfo.CanWrite)
            {
                MethodInfo setterMeth = propInfo.GetSetMethod(true);
                // Same visibility rule as for reading, with the value passed on to
                // ObjPropertyAccessor.SetValue.
                if (!sourceType.IsVisible || !setterMeth.IsPublic)
                {
                    il.Emit(OpCodes.Ldarg_1);
                    il.Emit(OpCodes.Ldstr, propInfo.Name);
                    il.Emit(OpCodes.Ldarg_2);
                    MethodInfo setMethodInfo = typeof(ObjPropertyAccessor).GetMethod("SetValue");
                    il.Emit(OpCodes.Call, setMethodInfo);
                    il.Emit(OpCodes.Ret);
                    return;
                }
                il.Emit(OpCodes.Ldarg_1);
                il.Emit(OpCodes.Castclass, sourceType); // declare obj to default type, instead ldarg_1
                il.Emit(OpCodes.Ldarg_2); // get arg value
                // Value types are unboxed to the exact property type: for an int property, a boxed
                // long throws InvalidCastException and null throws NullReferenceException.
                // Reference types are cast instead, so null passes through.
                if (propInfo.PropertyType.IsValueType)
                {
                    il.Emit(OpCodes.Unbox_Any, propInfo.PropertyType);
                }
                else
                {
                    il.Emit(OpCodes.Castclass, propInfo.PropertyType);
                }
                il.Emit(OpCodes.Callvirt, setterMeth);
                il.Emit(OpCodes.Ret);
            }
            else
            {
                // Without a setter, SetValue throws AccessorException on every call.
                il.DeclareLocal(typeof (object));
                ConstructorInfo objCreator = typeof (AccessorException).GetConstructor(new Type[0]);
                il.Emit(OpCodes.Newobj, objCreator);
                il.Emit(OpCodes.Throw);
            }
        }

        public string EmitAssemblyName
        {
            get { return _assemblyName; }
        }
    }
}
