using CECommon.Interfaces;
using System.Collections.Generic;

namespace CEActExtraction.Settings
{
    /// <summary>
    /// The extraction results of a document
    /// </summary>
    public class ExtractionResults : IExtractionResults
    {
        /// <summary>
        /// Results
        /// </summary>
        public List<ExtractionResult> Results { get; set; } = new List<ExtractionResult>();

        IEnumerable<IExtractionResult> IExtractionResults.Results => Results;
    }
}
