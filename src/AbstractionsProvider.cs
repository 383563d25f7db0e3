/*
 * Holds process-wide, swappable activator and command-line services that start as the built-in
 * defaults; Reset puts fresh default instances back.
 */
using System;

namespace Lleap.Common.Abstractions
{
    public static class AbstractionsProvider
    {
        public static IActivator Activator { get; internal set; } = new DefaultActivator();

        public static ICommandLine CommandLine { get; internal set; } = new DefaultCommandLine();

        internal static void Reset()
        {
            Activator = new DefaultActivator();
            CommandLine = new DefaultCommandLine();
        }
    }
}
