/*
 * Collects service registrations as deferred ConfigureServices callbacks on a default host
 * builder, then hands that builder to a new kernel, which builds the host. Nothing reaches the
 * service collection until that build, so all registrations must come before BuildDependencyGraph.
 */
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Extensions.Hosting;
using solroFen.Studio.Core.Contract.ExtensionPoints;
using solroFen.Studio.Core.Contract.Services;
using System;

namespace solroFen.Studio.Core.DependencyInjection.Microsoft
{
    public class MicrosoftServiceRegistry : IServiceRegistry
    {
        private readonly IHostBuilder _builder;

        public MicrosoftServiceRegistry()
        {
            _builder = Host.CreateDefaultBuilder();
        }

        public void RegisterService<TContract, TImplementation>()
            where TContract : class
            where TImplementation : class, TContract
        {
            // The implementation becomes its own singleton, and the contract maps to a factory
            // that fetches it. Resolving either type therefore yields the same instance.
            RegisterService<TImplementation>();
            Func<IServiceProvider, TImplementation> factory = ActivatorUtilities.GetServiceOrCreateInstance<TImplementation>;

            _ = _builder.ConfigureServices(service =>
            {
                // A singleton descriptor makes the container call the factory at most once for the
                // contract.
                service.Add(new ServiceDescriptor(typeof(TContract), factory, ServiceLifetime.Singleton));
            });
        }

        public void RegisterService<T>() where T : class
        {
            _ = _builder.ConfigureServices(service =>
            {
                _ = service.AddSingleton<T>();
            });
        }

        public void RegisterService<TContract>(TContract instance) where TContract : class
        {
            _ = _builder.ConfigureServices(service =>
            {
                _ = service.AddSingleton(instance);
            });
        }

        /// <summary>
        /// Each resolve constructs a new instance.
        /// </summary>
        public void RegisterTransient<T>() where T : class
        {
            _ = _builder.ConfigureServices(service =>
            {
                _ = service.AddTransient<T>();
            });
        }

        public IApplicationKernel BuildDependencyGraph() => new MicrosoftApplicationKernel(_builder);
    }
}
