using Autofac;
using Microsoft.Extensions.Configuration;
using RALVAVEX.Core.Configuration;

namespace RALVAVEX.Core.Infrastructure.DependencyManagement
{
    /// <summary>
    /// Registers services when the engine builds the container.
    /// </summary>
    public interface IDependencyRegistrar
    {
        void Register(ContainerBuilder builder, ITypeFinder typeFinder, RALVAVEXConfig config, IConfigurationRoot configuration);

        int Order { get; }
    }
}
