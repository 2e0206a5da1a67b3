// Stand-in for the OpenNETCF.IoC injection attributes (written from the callers).
using System;

namespace OpenNETCF.IoC
{
    /// <summary>
    /// Marks a property or constructor parameter that is filled from RootWorkItem.Services.
    /// </summary>
    [AttributeUsage(AttributeTargets.Property | AttributeTargets.Parameter, AllowMultiple = false)]
    public sealed class ServiceDependencyAttribute : Attribute
    {
    }

    /// <summary>
    /// Marks the constructor used when the container creates an object.
    /// </summary>
    [AttributeUsage(AttributeTargets.Constructor, AllowMultiple = false)]
    public sealed class InjectionConstructorAttribute : Attribute
    {
    }
}
