// Stand-in for the FreshMvvm package (not served here): the FreshIOC container, with constructor
// injection of registered types and of unregistered concrete classes.
using System;
using System.Collections.Generic;
using System.Linq;

namespace FreshMvvm
{
    public interface IRegisterOptions
    {
        IRegisterOptions AsSingleton();
        IRegisterOptions AsMultiInstance();
    }

    public interface IFreshIOC
    {
        IRegisterOptions Register<TInterface, TImplementation>() where TInterface : class where TImplementation : class, TInterface;
        IRegisterOptions Register<T>(T instance) where T : class;
        T Resolve<T>() where T : class;
        object Resolve(Type resolveType);
    }

    public static class FreshIOC
    {
        public static IFreshIOC Container { get; } = new FreshIOCContainer();
    }

    public class FreshIOCContainer : IFreshIOC
    {
        class Registration : IRegisterOptions
        {
            public Type ImplementationType;
            public bool Singleton = true;
            public object Instance;

            public IRegisterOptions AsSingleton()
            {
                Singleton = true;
                return this;
            }

            public IRegisterOptions AsMultiInstance()
            {
                Singleton = false;
                Instance = null;
                return this;
            }
        }

        readonly Dictionary<Type, Registration> registrations = new Dictionary<Type, Registration>();

        /// <summary>
        /// One shared instance, made on first Resolve, unless AsMultiInstance is called.
        /// </summary>
        public IRegisterOptions Register<TInterface, TImplementation>() where TInterface : class where TImplementation : class, TInterface
        {
            return Add(typeof(TInterface), new Registration { ImplementationType = typeof(TImplementation) });
        }

        public IRegisterOptions Register<T>(T instance) where T : class
        {
            return Add(typeof(T), new Registration { ImplementationType = instance.GetType(), Instance = instance });
        }

        public T Resolve<T>() where T : class
        {
            return (T)Resolve(typeof(T));
        }

        public object Resolve(Type resolveType)
        {
            Registration registration;
            lock (registrations)
            {
                registrations.TryGetValue(resolveType, out registration);
            }
            if (registration == null)
            {
                if (resolveType.IsAbstract || resolveType.IsInterface)
                {
                    throw new InvalidOperationException("FreshIOC: nothing registered for " + resolveType.FullName);
                }
                return Construct(resolveType);
            }
            if (!registration.Singleton)
            {
                return Construct(registration.ImplementationType);
            }
            lock (registration)
            {
                return registration.Instance ??= Construct(registration.ImplementationType);
            }
        }

        IRegisterOptions Add(Type type, Registration registration)
        {
            lock (registrations)
            {
                registrations[type] = registration;
            }
            return registration;
        }

        // The public constructor with the most parameters, each one resolved from the container.
        object Construct(Type type)
        {
            // Only the constructor with the most parameters is tried, so a single parameter that
            // cannot be resolved makes the whole Resolve throw; TinyIoC, under FreshIOC, instead
            // moves on to the next-largest constructor it can satisfy, and it reports such
            // failures with its own resolution exception rather than InvalidOperationException.
            var constructor = type.GetConstructors().OrderByDescending(c => c.GetParameters().Length).FirstOrDefault()
                ?? throw new InvalidOperationException("FreshIOC: no public constructor on " + type.FullName);
            return constructor.Invoke(constructor.GetParameters().Select(p => Resolve(p.ParameterType)).ToArray());
        }
    }
}
