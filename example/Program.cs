/*
 * Runs the joined arguments through AbstractionsProvider.CommandLine and writes the command and
 * its output under HKEY_CURRENT_USER by full key name. It then reopens that key through a base-key
 * handle and prints every value there, so both ways into the registry are exercised.
 */
using System;
using Microsoft.Win32;

namespace Lleap.Common.Abstractions.Example
{
    /// <summary>
    /// Runs the command given as argument through cmd.exe, stores it with its output in the
    /// registry and reads both back.
    /// </summary>
    internal static class Program
    {
        private const string SubKey = @"Software\Lleap.Common.Abstractions.Example";

        private static int Main(string[] args)
        {
            if (args.Length == 0)
            {
                Console.WriteLine("Usage: Example.exe \"/c <command>\"");
                return 1;
            }

            // Arguments such as /c, echo and hi become the single string "/c echo hi".
            var command = string.Join(" ", args);
            var output = AbstractionsProvider.CommandLine.Run(command);
            Console.Write(output);

            RegistryAccessor.SetValue(@"HKEY_CURRENT_USER\" + SubKey, "Command", command);
            RegistryAccessor.SetValue(@"HKEY_CURRENT_USER\" + SubKey, "Output", output);

            using (var currentUser = RegistryAccessor.OpenBaseKey(RegistryHive.CurrentUser, RegistryView.Default))
            using (var key = currentUser.OpenSubKey(SubKey))
            {
                // Lists every value on the key, including any left there by earlier runs.
                foreach (var name in key.GetValueNames())
                {
                    Console.WriteLine($"{name} = {key.GetValue(name)}");
                }
            }

            return 0;
        }
    }
}
