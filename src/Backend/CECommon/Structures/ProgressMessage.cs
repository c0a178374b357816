namespace CECommon.Structures
{
    /// <summary>
    /// A progress message of a process
    /// </summary>
    public class ProgressMessage
    {
        /// <summary>
        /// ProgressMessage
        /// </summary>
        /// <param name="message"></param>
        public ProgressMessage(string message) : this(message, 0)
        {
        }

        /// <summary>
        /// ProgressMessage
        /// </summary>
        /// <param name="message"></param>
        /// <param name="processId"></param>
        public ProgressMessage(string message, int processId) : this(message, processId, ProgressTypes.Default)
        {
        }

        /// <summary>
        /// ProgressMessage
        /// </summary>
        /// <param name="message"></param>
        /// <param name="processId"></param>
        /// <param name="progressType"></param>
        public ProgressMessage(string message, int processId, ProgressTypes progressType)
        {
            Message = message;
            ProcessId = processId;
            ProgressType = progressType;
        }

        /// <summary>
        /// Message
        /// </summary>
        public string Message { get; }

        /// <summary>
        /// ProcessId
        /// </summary>
        public int ProcessId { get; }

        /// <summary>
        /// ProgressType
        /// </summary>
        public ProgressTypes ProgressType { get; }
    }
}
