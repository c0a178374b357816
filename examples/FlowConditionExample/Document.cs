using CECommon.Interfaces;

namespace FlowConditionExample
{
    /// <summary>
    /// A document after extraction
    /// </summary>
    public class Document : IDocumentProcess
    {
        public IExtractionResults ExtractionResults { get; set; }
    }
}
