using System;
using System.Collections.Generic;
using System.Linq;

namespace RALVAVEX.Core.Infrastructure
{
    /// <summary>
    /// Finds types in the application's assemblies loaded in the current domain.
    /// </summary>
    public class AppDomainTypeFinder : ITypeFinder
    {
        /// <summary>
        /// The concrete classes assignable to T
        /// </summary>
        public IEnumerable<Type> FindClassesOfType<T>()
        {
            return AppDomain.CurrentDomain.GetAssemblies()
                .Where(a => a.FullName.StartsWith("RALVAVEX."))
                .SelectMany(a => a.GetTypes())
                .Where(t => t.IsClass && !t.IsAbstract && typeof(T).IsAssignableFrom(t));
        }
    }
}
