namespace CECommon.Interfaces
{
    /// <summary>
    /// A document in process
    /// </summary>
    public interface IDocumentProcess
    {
        /// <summary>
        /// ExtractionResults, null before extraction ran
        /// </summary>
        IExtractionResults ExtractionResults { get; }
    }
}
