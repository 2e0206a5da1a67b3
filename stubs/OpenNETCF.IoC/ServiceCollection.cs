// Stand-in for the OpenNETCF.IoC services collection: one singleton per registered type.
using System;
using System.Collections.Generic;

namespace OpenNETCF.IoC
{
    public class ServiceCollection
    {
        private readonly Dictionary<Type, object> services = new Dictionary<Type, object>();
        private readonly object sync = new object();

        /// <summary>
        /// Registers an existing instance under the given type.
        /// </summary>
        public void Add(Type registerAs, object service)
        {
            if (registerAs == null)
            {
                throw new ArgumentNullException("registerAs");
            }
            if (service == null)
            {
                throw new ArgumentNullException("service");
            }
            if (!registerAs.IsInstanceOfType(service))
            {
                throw new ArgumentException("The service is not a " + registerAs.FullName);
            }

            lock (sync)
            {
                services[registerAs] = service;
            }
        }

        /// <summary>
        /// Registers an existing instance under T.
        /// </summary>
        public void Add<T>(T service)
        {
            Add(typeof(T), service);
        }

        /// <summary>
        /// Creates T (with injection) and registers it under T.
        /// </summary>
        public T AddNew<T>()
        {
            return AddNew<T, T>();
        }

        /// <summary>
        /// Creates TService (with injection) and registers it under TRegisterAs.
        /// </summary>
        public TService AddNew<TService, TRegisterAs>() where TService : TRegisterAs
        {
            TService service = (TService)ObjectFactory.Create(typeof(TService));
            Add(typeof(TRegisterAs), service);
            return service;
        }

        /// <summary>
        /// The service registered under T, or null.
        /// </summary>
        public T Get<T>()
        {
            object service = Get(typeof(T));
            return service is T ? (T)service : default(T);
        }

        /// <summary>
        /// The service registered under the type, or null.
        /// </summary>
        public object Get(Type registeredAs)
        {
            lock (sync)
            {
                object service;
                services.TryGetValue(registeredAs, out service);
                return service;
            }
        }

        public bool Contains<T>()
        {
            return Get(typeof(T)) != null;
        }

        public void Remove<T>()
        {
            lock (sync)
            {
                services.Remove(typeof(T));
            }
        }
    }
}
