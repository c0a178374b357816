namespace CECommon.Interfaces
{
    /// <summary>
    /// An extraction field
    /// </summary>
    public interface IExtractionField
    {
        /// <summary>
        /// Name
        /// </summary>
        string Name { get; }
    }
}
