using CECommon.Interfaces;

namespace CEScriptObjects
{
    /// <summary>
    /// The process of a document as a script sees it
    /// </summary>
    public class SCProcess
    {
        /// <summary>
        /// DocumentProcess
        /// </summary>
        public IDocumentProcess DocumentProcess { get; private set; }

        /// <summary>
        /// Initialize
        /// </summary>
        /// <param name="docProcess"></param>
        public void Initialize(IDocumentProcess docProcess)
        {
            DocumentProcess = docProcess;
        }
    }
}
