/*
 * Progress message kinds; shorter ProgressMessage constructors pass Default.
 */
namespace CECommon.Structures
{
    /// <summary>
    /// ProgressTypes
    /// </summary>
    public enum ProgressTypes
    {
        Default,
        UserMessage
    }
}
