namespace CECommon.Interfaces
{
    /// <summary>
    /// A settings object loaded from xml
    /// </summary>
    public interface ISettingsObject
    {
    }
}
