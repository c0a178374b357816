using CECommon.Interfaces;
using System;

namespace CEActExtraction.Settings
{
    /// <summary>
    /// ExtractionField
    /// </summary>
    [Serializable]
    public class ExtractionField : IExtractionField
    {
        /// <summary>
        /// Name
        /// </summary>
        public string Name { get; set; }
    }
}
