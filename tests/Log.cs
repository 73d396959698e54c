using System.IO;
using Xunit;

// The stand-in's engine state (time, random, live objects, the error stream) is shared, so the
// tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace ValvaTix.Tests
{
    public static class Log
    {
        /// <summary>
        /// Runs the action and gives what it logged to the error stream.
        /// </summary>
        public static string Of(System.Action _action)
        {
            TextWriter error = System.Console.Error;
            StringWriter log = new StringWriter();
            System.Console.SetError(log);
            try
            {
                _action();
            }
            finally
            {
                System.Console.SetError(error);
            }
            return log.ToString();
        }
    }
}
