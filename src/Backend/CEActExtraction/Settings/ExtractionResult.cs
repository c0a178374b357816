using CECommon.Interfaces;
using System;

namespace CEActExtraction.Settings
{
    /// <summary>
    /// The extracted value of a field
    /// </summary>
    [Serializable]
    public class ExtractionResult : IExtractionResult
    {
        /// <summary>
        /// ExtractionField
        /// </summary>
        public ExtractionField ExtractionField { get; set; }

        IExtractionField IExtractionResult.ExtractionField => ExtractionField;

        /// <summary>
        /// Value
        /// </summary>
        public string Value { get; set; }
    }
}
