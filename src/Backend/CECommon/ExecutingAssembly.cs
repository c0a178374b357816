namespace CECommon
{
    /// <summary>
    /// The program that runs the modules
    /// </summary>
    public enum ExecutingAssembly
    {
        Undefined,
        Designer
    }
}
