using Autofac;
using Microsoft.AspNetCore.Http;
using Microsoft.Extensions.Configuration;
using Microsoft.Extensions.DependencyInjection;
using RALVAVEX.Core.Configuration;
using RALVAVEX.Core.Infrastructure.DependencyManagement;
using System;
using System.Linq;

namespace RALVAVEX.Core.Infrastructure
{
    /// <summary>
    /// Runs the dependency registrars and resolves services from the built container.
    /// </summary>
    public class RALVAVEXEngine
    {
        #region Properties

        /// <summary>
        /// The built service provider
        /// </summary>
        public IServiceProvider ServiceProvider { get; set; }

        #endregion

        #region Methods

        /// <summary>
        /// Runs every dependency registrar in ascending order
        /// </summary>
        public void RegisterDependencies(ContainerBuilder builder, IConfigurationRoot configuration)
        {
            var typeFinder = new AppDomainTypeFinder();
            var config = new RALVAVEXConfig();
            var registrars = typeFinder.FindClassesOfType<IDependencyRegistrar>()
                .Select(type => (IDependencyRegistrar)Activator.CreateInstance(type))
                .OrderBy(registrar => registrar.Order);
            foreach (var registrar in registrars)
                registrar.Register(builder, typeFinder, config, configuration);
        }

        /// <summary>
        /// Resolves a service from the current request's scope, or else from the root
        /// </summary>
        public T Resolve<T>()
        {
            var provider = ServiceProvider.GetService<IHttpContextAccessor>()?.HttpContext?.RequestServices ?? ServiceProvider;
            return provider.GetRequiredService<T>();
        }

        #endregion
    }
}
