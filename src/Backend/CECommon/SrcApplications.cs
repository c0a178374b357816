namespace CECommon
{
    /// <summary>
    /// The application that starts a process
    /// </summary>
    public enum SrcApplications
    {
        Undefined
    }
}
