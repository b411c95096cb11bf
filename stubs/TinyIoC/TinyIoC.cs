// Stand-in for the TinyIoC container, which no package registry serves here: the members that
// SqliteDataStore.Register and the start call, doing real registration and resolution (by the
// constructor with the most parameters, each parameter resolved in turn).
using System;
using System.Collections.Generic;
using System.Linq;

namespace TinyIoC
{
    /// <summary>
    /// A dictionary from type to registration backs this container: Resolve returns a stored
    /// instance, else runs the registration's factory with an empty NamedParameterOverloads
    /// (keeping the result when the registration is a singleton), and builds an unregistered
    /// concrete type by its public constructor with the most parameters, resolving each parameter
    /// the same way in turn.
    /// </summary>
    public sealed class NamedParameterOverloads : Dictionary<string, object>
    {
    }

    public sealed class TinyIoCContainer
    {
        public sealed class RegisterOptions
        {
            private readonly Registration registration;

            internal RegisterOptions(Registration registration)
            {
                this.registration = registration;
            }

            public RegisterOptions AsSingleton()
            {
                registration.IsSingleton = true;
                return this;
            }
        }

        internal sealed class Registration
        {
            public Func<TinyIoCContainer, NamedParameterOverloads, object> Factory;
            public bool IsSingleton;
            public object Instance;
        }

        private readonly Dictionary<Type, Registration> registrations = new Dictionary<Type, Registration>();

        public RegisterOptions Register<RegisterType>() where RegisterType : class
        {
            return Register<RegisterType, RegisterType>();
        }

        public RegisterOptions Register<RegisterType, RegisterImplementation>()
            where RegisterType : class where RegisterImplementation : class, RegisterType
        {
            return Add(typeof(RegisterType), (c, p) => c.Construct(typeof(RegisterImplementation)));
        }

        public RegisterOptions Register<RegisterType>(RegisterType instance) where RegisterType : class
        {
            return Add(typeof(RegisterType), null, instance);
        }

        public RegisterOptions Register<RegisterType>(Func<TinyIoCContainer, NamedParameterOverloads, RegisterType> factory)
            where RegisterType : class
        {
            return Add(typeof(RegisterType), (c, p) => factory(c, p));
        }

        public ResolveType Resolve<ResolveType>() where ResolveType : class
        {
            return (ResolveType)Resolve(typeof(ResolveType));
        }

        private RegisterOptions Add(Type type, Func<TinyIoCContainer, NamedParameterOverloads, object> factory,
            object instance = null)
        {
            var registration = new Registration { Factory = factory, Instance = instance, IsSingleton = instance != null };
            lock (registrations)
                registrations[type] = registration;
            return new RegisterOptions(registration);
        }

        private object Resolve(Type type)
        {
            Registration registration;
            lock (registrations)
                registrations.TryGetValue(type, out registration);
            if (registration == null)
            {
                if (type.IsInterface || type.IsAbstract)
                    throw new InvalidOperationException("Nothing is registered for " + type.FullName);
                return Construct(type);
            }
            lock (registration)
            {
                if (registration.Instance != null)
                    return registration.Instance;
                var instance = registration.Factory(this, new NamedParameterOverloads());
                if (registration.IsSingleton)
                    registration.Instance = instance;
                return instance;
            }
        }

        private object Construct(Type type)
        {
            var constructor = type.GetConstructors().OrderByDescending(c => c.GetParameters().Length).FirstOrDefault();
            if (constructor == null)
                throw new InvalidOperationException(type.FullName + " has no public constructor");
            var arguments = constructor.GetParameters().Select(p => Resolve(p.ParameterType)).ToArray();
            return constructor.Invoke(arguments);
        }
    }
}
