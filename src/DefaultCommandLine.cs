/*
 * Runs cmd.exe with a caller-supplied argument string, either capturing its standard output or
 * launching it through the shell with elevation requested. Both paths build their start settings
 * and pass them to the one virtual Execute, which starts the process, waits for it to exit and
 * returns any captured text.
 */
using System.Diagnostics;

namespace Lleap.Common.Abstractions
{
    internal class DefaultCommandLine : ICommandLine
    {
        protected virtual string Execute(ProcessStartInfo startInfo)
        {
            var process = new Process{ StartInfo = startInfo };

            process.Start();
            // Output is read to the end before waiting, so a child that fills the pipe cannot
            // stall while the parent waits for it to exit; without redirection the result is an
            // empty string.
            var outputMessage = startInfo.RedirectStandardOutput ? process.StandardOutput.ReadToEnd() : string.Empty;
            process.WaitForExit();
            process.Close();

            return outputMessage;
        }

        public string Run(string cmd)
        {
            var startInfo = new ProcessStartInfo
            {
                UseShellExecute = false,
                RedirectStandardOutput = true,
                CreateNoWindow = true,
                WindowStyle = ProcessWindowStyle.Hidden,
                FileName = @"C:\WINDOWS\system32\cmd.exe",
                Arguments = cmd
            };

            return Execute(startInfo);
        }

        /// <summary>
        /// The runas verb needs shell execution, and shell execution cannot redirect output, so
        /// nothing comes back.
        /// </summary>
        public void RunAs(string cmd)
        {
            var startInfo = new ProcessStartInfo
            {
                UseShellExecute = true,
                RedirectStandardOutput = false,
                CreateNoWindow = true,
                WindowStyle = ProcessWindowStyle.Hidden,
                FileName = @"C:\WINDOWS\system32\cmd.exe",
                Arguments = cmd,
                Verb = "runas"
            };

            Execute(startInfo);
        }
    }
}
