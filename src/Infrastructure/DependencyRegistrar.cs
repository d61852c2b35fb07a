/*
 * Registers the authentication service with Autofac so that requests for the authentication
 * interface get the concrete implementation.
 */
using Autofac;
using Microsoft.Extensions.Configuration;
using RALVAVEX.Core.Configuration;
using RALVAVEX.Core.Infrastructure;
using RALVAVEX.Core.Infrastructure.DependencyManagement;
using RALVAVEX.Web.Mvc.Authentication;

namespace RALVAVEX.Web.Mvc.Infrastructure
{
    public class DependencyRegistrar : IDependencyRegistrar
    {
        public virtual void Register(ContainerBuilder builder, ITypeFinder typeFinder, RALVAVEXConfig config, IConfigurationRoot configuration)
        {
            builder.RegisterType<RALVAVEXAuthenticationService>()
                .As<IOHLAuthenticationService>()
                .InstancePerLifetimeScope();
        }

        public int Order => -1;
    }
}
