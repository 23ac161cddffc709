/*
 * Exposes a built .NET generic host as the application kernel and answers resolve requests from
 * its service provider. The kernel registers itself with the builder before building. Types with
 * no registration are created through ActivatorUtilities.
 */
using solroFen.Studio.Core.Contract.Services;
using System;
using System.Collections.Generic;
using Microsoft.Extensions.Hosting;
using Microsoft.Extensions.DependencyInjection;

namespace solroFen.Studio.Core.DependencyInjection.Microsoft
{
    class MicrosoftApplicationKernel : IApplicationKernel
    {
        private readonly IHost _host;

        /// <summary>
        /// The ConfigureServices callback only runs inside Build, so it must be queued first. The
        /// kernel is added as an existing instance rather than constructed by the container.
        /// </summary>
        public MicrosoftApplicationKernel(IHostBuilder builder)
        {
            _ = builder.ConfigureServices(services =>
            {
                _ = services.AddSingleton<IApplicationKernel>(this);
            });

            _host = builder.Build();
        }

        public IServiceProvider ServiceProvider => _host.Services;

        public TContract Resolve<TContract>(params object[] parameters) where TContract : class
        {
            TContract result = default;
            try
            {
                result = _host.Services.GetService<TContract>();
            }
            catch (InvalidOperationException)
            { }
            finally
            {
                // This also runs after GetService threw, so a failed construction falls back to
                // direct creation. Parameters are used only on this path and are ignored for
                // registered types.
                result ??= ActivatorUtilities.CreateInstance<TContract>(_host.Services, parameters);
            }

            return result;
        }

        public object Resolve(Type contractType, params object[] parameters)
        {
            // Unlike the generic overload, exceptions from GetService propagate here.
            object result = _host.Services.GetService(contractType);

            result ??= ActivatorUtilities.CreateInstance(_host.Services, contractType, parameters);

            return result;
        }

        public IEnumerable<TContract> ResolveAll<TContract>() where TContract : class
        {
            return _host.Services.GetServices<TContract>();
        }
    }
}
