namespace CECommon
{
    /// <summary>
    /// How stored rules and scripts are pasted into a project
    /// </summary>
    public enum RulePasteLogic
    {
        AddAlways,
        AddNew,
        Replace
    }
}
