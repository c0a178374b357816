namespace CECommon.Interfaces
{
    /// <summary>
    /// The extracted value of one field
    /// </summary>
    public interface IExtractionResult
    {
        /// <summary>
        /// ExtractionField
        /// </summary>
        IExtractionField ExtractionField { get; }
    }
}
