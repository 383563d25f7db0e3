/*
 * Checks the default activator and command line. Activator builds types through their
 * parameterless constructor, Run returns the captured output and RunAs waits for the command. A
 * subclass overriding Execute shows the ProcessStartInfo each method builds without starting a
 * process.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Text;
using Xunit;

// The tests swap static members, so none may run beside another.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Lleap.Common.Abstractions.Tests
{
    public class AbstractionsProviderTests
    {
        /// <summary>
        /// Intercepts process launch through the Execute seam and records what would be started.
        /// </summary>
        internal class RecordingCommandLine : DefaultCommandLine
        {
            /// <summary>
            /// Holds the start info of the latest call and is overwritten by each Run or RunAs.
            /// </summary>
            public ProcessStartInfo StartInfo;

            protected override string Execute(ProcessStartInfo startInfo)
            {
                StartInfo = startInfo;
                return "recorded";
            }
        }

        [Fact]
        public void Activator_CreatesTheTypeAskedFor_AndThrowsWithoutParameterlessConstructor()
        {
            Assert.IsType<StringBuilder>(AbstractionsProvider.Activator.CreateInstance(typeof(StringBuilder)));
            // Uri has no parameterless constructor, so creation fails with MissingMethodException.
            Assert.Throws<MissingMethodException>(() => AbstractionsProvider.Activator.CreateInstance(typeof(Uri)));
        }

        [Fact]
        public void Run_ReturnsTheCommandsOutput()
        {
            var output = AbstractionsProvider.CommandLine.Run("/c echo alpha && echo beta");

            // Splitting on both CR and LF and dropping empty entries yields one entry per echoed
            // line. Trim removes the spaces cmd keeps before &&.
            Assert.Equal(new[] { "alpha", "beta" }, output.Split(new[] { '\r', '\n' }, StringSplitOptions.RemoveEmptyEntries).Select(line => line.Trim()));
        }

        [Fact]
        public void RunAs_ReturnsAfterTheCommandRan()
        {
            var file = Path.GetTempFileName();
            try
            {
                // The file is read right after RunAs returns, so the assertion passes only if
                // RunAs waited for the command to finish.
                AbstractionsProvider.CommandLine.RunAs($"/c echo gamma > {file}");

                Assert.Equal("gamma", File.ReadAllText(file).Trim());
            }
            finally
            {
                File.Delete(file);
            }
        }

        [Fact]
        public void RunAs_AsksForElevationWithShellExecute_WhileRunRedirectsOutput()
        {
            var commandLine = new RecordingCommandLine();

            commandLine.RunAs("/c dir");
            Assert.Equal("runas", commandLine.StartInfo.Verb);
            Assert.True(commandLine.StartInfo.UseShellExecute);
            Assert.False(commandLine.StartInfo.RedirectStandardOutput);

            // Run goes through the same Execute seam, so it returns the recorded text and replaces
            // StartInfo with its own settings.
            Assert.Equal("recorded", commandLine.Run("/c dir"));
            Assert.Equal("/c dir", commandLine.StartInfo.Arguments);
            Assert.False(commandLine.StartInfo.UseShellExecute);
            Assert.True(commandLine.StartInfo.RedirectStandardOutput);
        }
    }
}
