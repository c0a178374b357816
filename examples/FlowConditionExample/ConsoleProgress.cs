/*
 * Writes each progress message a process reports to the console, prefixed with "Progress: ".
 */
using CECommon.Structures;
using System;

namespace FlowConditionExample
{
    /// <summary>
    /// Prints the progress messages
    /// </summary>
    public class ConsoleProgress : IProgress<ProgressMessage>
    {
        public void Report(ProgressMessage value)
        {
            Console.WriteLine("Progress: " + value.Message);
        }
    }
}
