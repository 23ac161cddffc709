using System;
using System.Collections.Generic;
using Unity;
using Unity.Lifetime;
using Unity.Injection;
using Unity.Resolution;

namespace solroFen.Studio.Core.DependencyInjection.Unity
{
    /// <summary>
    /// Adapts one Unity container to serve both as the place services are registered and as the
    /// kernel they are resolved from, so the same object handles setup and later lookups.
    /// </summary>
    public class UnityKernel : Contract.ExtensionPoints.IServiceRegistry, Contract.Services.IApplicationKernel
    {

        
        private readonly UnityContainer _container = new UnityContainer();

        public UnityKernel()
        {

            // Registering the kernel itself lets services take the kernel as a constructor
            // dependency.
            _container.RegisterInstance<Contract.Services.IApplicationKernel>(this, InstanceLifetime.Singleton);
        }

        public Contract.Services.IApplicationKernel BuildDependencyGraph()
        {
            // Each registration goes straight into the container, so there is no separate build
            // step and the same object is returned.
            return this;
        }

        public void RegisterService<TContract, TImplementation>() where TContract : class where TImplementation : class, TContract
        {
            RegisterService<TImplementation>();
            // The contract is mapped through a factory that resolves the singleton implementation,
            // so asking for the contract or the implementation yields the same instance.
            Func<IUnityContainer, TImplementation> factory = c => c.Resolve<TImplementation>();
            _container.RegisterFactory<TContract>(factory, FactoryLifetime.Singleton);
            // Unity's ResolveAll returns only named registrations, so every registration is
            // repeated under a fresh GUID name to make it appear in ResolveAll.
            _container.RegisterFactory<TContract>(Guid.NewGuid().ToString(), factory, FactoryLifetime.Singleton);
        }

        public void RegisterService<T>() where T : class
        {
            _container.RegisterSingleton<T>();
            _container.RegisterSingleton<T>(Guid.NewGuid().ToString());
        }

        public void RegisterService<TContract>(TContract instance) where TContract : class
        {
            _container.RegisterInstance<TContract>(instance);
            _container.RegisterInstance<TContract>(Guid.NewGuid().ToString(), instance);
        }

        public void RegisterTransient<T>() where T : class
        {
            _container.RegisterType<T>(TransientLifetimeManager.Instance);
            _container.RegisterType<T>(Guid.NewGuid().ToString(), TransientLifetimeManager.Instance);
        }

        public TContract Resolve<TContract>(params object[] parameters) where TContract : class
        {
            var test = ConvertParameters(parameters);
            return _container.Resolve<TContract>(test);
        }

        public object Resolve(Type contractType, params object[] parameters)
        {
            return  _container.Resolve(contractType, ConvertParameters(parameters));
        }


        private ResolverOverride[] ConvertParameters(params object[] parameters)
        {
            var overrides = new List<ResolverOverride>();
            foreach (var parameter in parameters)
            {
                // The override matches a constructor parameter by the argument's runtime type, so
                // a string argument fills a string parameter.
                overrides.Add(new ParameterOverride(parameter.GetType(), parameter));
            }
            return overrides.ToArray();
        }
        public IEnumerable<TContract> ResolveAll<TContract>() where TContract : class
        {

            // This yields the GUID-named copies, one per registration call for the contract.
            return _container.ResolveAll<TContract>();
        }

    }

}
