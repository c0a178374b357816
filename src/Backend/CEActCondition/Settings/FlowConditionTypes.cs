/*
 * Route condition kinds; AlwaysTrue, as zero, is the default value.
 */
namespace CEActCondition.Settings
{
    /// <summary>
    /// FlowConditionTypes
    /// </summary>
    public enum FlowConditionTypes
    {
        AlwaysTrue = 0,
        ValidateField,
        ExecuteScript
    }
}
