// Stand-in for the OpenNETCF.IoC object builder: constructor and property injection by reflection.
using System;
using System.Reflection;

namespace OpenNETCF.IoC
{
    internal static class ObjectFactory
    {
        /// <summary>
        /// Creates an object through its [InjectionConstructor] (parameters taken from the services)
        /// or its parameterless constructor, then injects its [ServiceDependency] properties.
        /// </summary>
        public static object Create(Type type)
        {
            BindingFlags flags = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;
            ConstructorInfo injection = null;
            foreach (ConstructorInfo ctor in type.GetConstructors(flags))
            {
                if (ctor.IsDefined(typeof(InjectionConstructorAttribute), false))
                {
                    injection = ctor;
                    break;
                }
            }

            object item;
            if (injection != null)
            {
                ParameterInfo[] parameters = injection.GetParameters();
                object[] args = new object[parameters.Length];
                for (int i = 0; i < parameters.Length; i++)
                {
                    args[i] = RootWorkItem.Services.Get(parameters[i].ParameterType);
                }
                item = injection.Invoke(args);
            }
            else
            {
                item = Activator.CreateInstance(type, true);
            }

            Inject(item);
            return item;
        }

        /// <summary>
        /// Sets every [ServiceDependency] property (of any visibility, on the type and its bases)
        /// from RootWorkItem.Services.
        /// </summary>
        public static void Inject(object item)
        {
            if (item == null)
            {
                return;
            }

            BindingFlags flags = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;
            for (Type type = item.GetType(); type != null && type != typeof(object); type = type.BaseType)
            {
                foreach (PropertyInfo property in type.GetProperties(flags))
                {
                    if (!property.IsDefined(typeof(ServiceDependencyAttribute), false))
                    {
                        continue;
                    }

                    MethodInfo setter = property.GetSetMethod(true);
                    if (setter == null)
                    {
                        continue;
                    }

                    object service = RootWorkItem.Services.Get(property.PropertyType);
                    if (service != null)
                    {
                        setter.Invoke(item, new object[] { service });
                    }
                }
            }
        }
    }
}
