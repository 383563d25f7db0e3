/*
 * Creates objects through System.Activator, which needs a public parameterless constructor.
 */
using System;

namespace Lleap.Common.Abstractions
{
    internal class DefaultActivator : IActivator
    {
        public object CreateInstance(Type type) { return Activator.CreateInstance(type); }
    }
}
