using System.Collections.Generic;

namespace CECommon.Interfaces
{
    /// <summary>
    /// The extraction results of a document
    /// </summary>
    public interface IExtractionResults
    {
        /// <summary>
        /// Results
        /// </summary>
        IEnumerable<IExtractionResult> Results { get; }
    }
}
