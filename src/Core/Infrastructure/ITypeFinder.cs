using System;
using System.Collections.Generic;

namespace RALVAVEX.Core.Infrastructure
{
    /// <summary>
    /// Finds the application's types.
    /// </summary>
    public interface ITypeFinder
    {
        IEnumerable<Type> FindClassesOfType<T>();
    }
}
