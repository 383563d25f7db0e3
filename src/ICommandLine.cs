/*
 * Runs a command string, returning its output or elevated with no result.
 */
namespace Lleap.Common.Abstractions
{
    public interface ICommandLine
    {
        string Run(string cmd);

        void RunAs(string cmd);
    }
}
