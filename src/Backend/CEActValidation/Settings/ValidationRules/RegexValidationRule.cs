/*
 * Validates an extraction result by testing its value against a regular expression and reporting
 * the outcome as IsValidAny of a new result.
 */
using CECommon;
using CECommon.Interfaces;
using CECommon.Structures;
using CEActExtraction.Settings;
using System;
using System.Text.RegularExpressions;
using System.Threading;

namespace CEActValidation.Settings.ValidationRules
{
    /// <summary>
    /// Accepts a value that matches a regular expression
    /// </summary>
    [Serializable]
    public class RegexValidationRule : ValidationRuleBase
    {
        /// <summary>
        /// Pattern
        /// </summary>
        public string Pattern { get; set; }

        /// <summary>
        /// Execute
        /// </summary>
        /// <returns></returns>
        public override ValidationRuleResult Execute(IFieldPopulator pop, ExtractionResult extractionResult, int processId, IProgress<ProgressMessage> progress, CancellationToken ct, SrcApplications srcApplication, IDocumentProcess docProcess)
        {
            // A null value is tested as empty; the match is unanchored, so "x12" passes pattern
            // "[0-9]" unless the pattern adds ^ and $.
            return new ValidationRuleResult() { IsValidAny = Regex.IsMatch(extractionResult.Value ?? "", Pattern) };
        }
    }
}
