namespace CECommon
{
    /// <summary>
    /// Values set by the program that runs the modules
    /// </summary>
    public static class Global
    {
        /// <summary>
        /// ExecutingAssembly
        /// </summary>
        public static ExecutingAssembly ExecutingAssembly { get; set; }
    }
}
