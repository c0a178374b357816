namespace CECommon.Interfaces
{
    /// <summary>
    /// Fills fields of a document
    /// </summary>
    public interface IFieldPopulator
    {
    }
}
