/*
 * Create looks for a proxy class under a key built from both types, holding a lock, and emits one
 * on first use. It then instantiates the class with the target as its only constructor argument.
 * BuildType defines a single run-only dynamic module for all proxies and adds a sealed class that
 * stores the target in a private field. For every method of TI and of the interfaces TI inherits,
 * it adds an explicit implementation that calls the target's matching method. Properties and
 * events come along as their accessor methods, because GetMethods on an interface returns them.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using System.Reflection.Emit;

namespace TorsaRen.ObneVan.Framework.DynamicProxy
{
    /// <summary>
    /// Makes, at run time, a class that implements the interface TI by forwarding each of its
    /// members to the target's public member of the same name and parameter types. One class is
    /// emitted per (TI, TC) pair and reused.
    /// </summary>
    public static class TypeTemplate
    {
        /// <summary>
        /// Made lazily in BuildType, which runs only inside the lock in Create.
        /// </summary>
        private static ModuleBuilder module;
        private static Dictionary<string, Type> proxyTypes = new Dictionary<string, Type>();

        /// <summary>
        /// A member of TI that TC lacks throws.
        /// </summary>
        public static TI Create<TI, TC>(TC target)
        {
            Type proxyType;
            // Assembly-qualified names keep same-named types from different assemblies apart.
            string key = typeof(TI).AssemblyQualifiedName + "|" + typeof(TC).AssemblyQualifiedName;
            lock (proxyTypes)
            {
                if (!proxyTypes.TryGetValue(key, out proxyType))
                {
                    proxyType = BuildType(typeof(TI), typeof(TC));
                    proxyTypes[key] = proxyType;
                }
            }
            // Picks the emitted constructor, whose single parameter is TC.
            return (TI)Activator.CreateInstance(proxyType, target);
        }

        private static Type BuildType(Type interfaceType, Type targetType)
        {
            if (module == null)
            {
                AssemblyBuilder assembly = AppDomain.CurrentDomain.DefineDynamicAssembly(
                    new AssemblyName("TorsaRen.DynamicProxy"), AssemblyBuilderAccess.Run);
                module = assembly.DefineDynamicModule("TorsaRen.DynamicProxy");
            }
            // The count is read before the new type is cached, so the names run Proxy0_X, Proxy1_Y
            // and so on, and none repeats within the module.
            TypeBuilder type = module.DefineType("Proxy" + proxyTypes.Count + "_" + interfaceType.Name,
                TypeAttributes.Public | TypeAttributes.Class | TypeAttributes.Sealed, typeof(object), new Type[] { interfaceType });
            FieldBuilder targetField = type.DefineField("target", targetType, FieldAttributes.Private);

            ConstructorBuilder ctor = type.DefineConstructor(MethodAttributes.Public, CallingConventions.Standard, new Type[] { targetType });
            ILGenerator il = ctor.GetILGenerator();
            il.Emit(OpCodes.Ldarg_0);
            // The object base constructor runs first, and then argument 1 is stored in the target
            // field.
            il.Emit(OpCodes.Call, typeof(object).GetConstructor(Type.EmptyTypes));
            il.Emit(OpCodes.Ldarg_0);
            il.Emit(OpCodes.Ldarg_1);
            il.Emit(OpCodes.Stfld, targetField);
            il.Emit(OpCodes.Ret);

            // GetMethods on an interface leaves out the members of the interfaces it extends, so
            // GetInterfaces supplies them and every method needs a body.
            List<Type> interfaces = new List<Type>(interfaceType.GetInterfaces());
            interfaces.Add(interfaceType);
            foreach (Type it in interfaces)
            {
                foreach (MethodInfo method in it.GetMethods())
                {
                    ParameterInfo[] parameters = method.GetParameters();
                    Type[] parameterTypes = Array.ConvertAll(parameters, p => p.ParameterType);
                    // Needs a public method with exactly these parameter types and the same return
                    // type; otherwise the whole build fails with the missing member named.
                    MethodInfo targetMethod = targetType.GetMethod(method.Name, parameterTypes);
                    if (targetMethod == null || targetMethod.ReturnType != method.ReturnType)
                    {
                        throw new Exception(targetType.FullName + " 缺少成员：" + method);
                    }
                    // A private final newslot method bound by DefineMethodOverride is an explicit
                    // implementation, so its name does not decide dispatch.
                    MethodBuilder proxyMethod = type.DefineMethod(it.Name + "." + method.Name,
                        MethodAttributes.Private | MethodAttributes.Virtual | MethodAttributes.Final |
                        MethodAttributes.HideBySig | MethodAttributes.NewSlot,
                        method.ReturnType, parameterTypes);
                    il = proxyMethod.GetILGenerator();
                    // The stored target becomes the receiver of the forwarded call.
                    il.Emit(OpCodes.Ldarg_0);
                    il.Emit(OpCodes.Ldfld, targetField);
                    for (int i = 1; i <= parameters.Length; i++)
                    {
                        il.Emit(OpCodes.Ldarg, i);
                    }
                    // Callvirt lets an override in the target's runtime type run; a non-virtual
                    // method is called directly.
                    il.Emit(targetMethod.IsVirtual ? OpCodes.Callvirt : OpCodes.Call, targetMethod);
                    il.Emit(OpCodes.Ret);
                    type.DefineMethodOverride(proxyMethod, method);
                }
            }
            return type.CreateType();
        }
    }
}
