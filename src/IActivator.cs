/*
 * Creates an object from a runtime Type so creation can be substituted.
 */
using System;

namespace Lleap.Common.Abstractions
{
    public interface IActivator
    {
        object CreateInstance(Type type);
    }
}
