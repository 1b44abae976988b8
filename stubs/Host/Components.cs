// Stand-in for the maker's component container (PELMEDEX.Components): a registry of service instances by type.
using System;
using System.Collections.Generic;

namespace PELMEDEX.Components
{
    public static class ComponentContainerLocator
    {
        // Set by the host at start-up; null until then.
        public static ComponentContainer RootComponentContainer { get; set; }
    }

    public class ComponentContainer
    {
        private readonly object _Lock = new object();
        private readonly Dictionary<Type, object> _Components = new Dictionary<Type, object>();

        public void Register<T>(T instance)
        {
            lock (_Lock)
            {
                _Components[typeof(T)] = instance;
            }
        }

        public bool TryResolve(Type type, out object instance)
        {
            lock (_Lock)
            {
                return _Components.TryGetValue(type, out instance) && instance != null;
            }
        }
    }

    public static class ComponentResolverExtensions
    {
        public static T Resolve<T>(this ComponentContainer container)
        {
            T instance;
            if (!TryResolve(container, out instance))
            {
                throw new InvalidOperationException("No component is registered for " + typeof(T).FullName + ".");
            }
            return instance;
        }

        public static bool TryResolve<T>(this ComponentContainer container, out T instance)
        {
            Guard.ArgumentNotNull(container, "container");

            object found;
            if (container.TryResolve(typeof(T), out found))
            {
                instance = (T)found;
                return true;
            }
            instance = default(T);
            return false;
        }
    }

    public class EventArgs<T> : EventArgs
    {
        public EventArgs(T data)
        {
            Data = data;
        }

        public T Data { get; private set; }
    }
}
