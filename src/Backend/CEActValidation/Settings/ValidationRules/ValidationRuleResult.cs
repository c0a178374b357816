namespace CEActValidation.Settings.ValidationRules
{
    /// <summary>
    /// The outcome of a validation rule
    /// </summary>
    public class ValidationRuleResult
    {
        /// <summary>
        /// IsValidAny, the value passed the rule
        /// </summary>
        public bool IsValidAny { get; set; }
    }
}
