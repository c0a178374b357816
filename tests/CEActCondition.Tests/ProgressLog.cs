/*
 * Collects every reported progress message in arrival order, so a test can check afterwards what
 * was reported.
 */
using CECommon.Structures;
using System;
using System.Collections.Generic;

namespace CEActCondition.Tests
{
    /// <summary>
    /// Keeps the reported progress messages
    /// </summary>
    public class ProgressLog : IProgress<ProgressMessage>
    {
        public List<ProgressMessage> Messages { get; } = new List<ProgressMessage>();

        public void Report(ProgressMessage value)
        {
            Messages.Add(value);
        }
    }
}
