using System;
using System.Threading;

namespace CEScriptObjects
{
    /// <summary>
    /// Base of a user's flow condition script class
    /// </summary>
    public abstract class FlowConditionScriptBase
    {
        /// <summary>
        /// LogInfo, a message for the user
        /// </summary>
        public Action<string> LogInfo { get; set; }

        /// <summary>
        /// LogMsg
        /// </summary>
        public Action<string> LogMsg { get; set; }

        /// <summary>
        /// CancellationToken
        /// </summary>
        public CancellationToken CancellationToken { get; set; }

        /// <summary>
        /// Batch
        /// </summary>
        public SCProcess Batch { get; set; }

        /// <summary>
        /// ConditionName
        /// </summary>
        public string ConditionName { get; set; }

        /// <summary>
        /// RouteName
        /// </summary>
        public string RouteName { get; set; }

        /// <summary>
        /// CanExecuteActivity
        /// </summary>
        /// <param name="process"></param>
        /// <returns>true when the route matches</returns>
        public abstract bool CanExecuteActivity(SCProcess process);
    }
}
