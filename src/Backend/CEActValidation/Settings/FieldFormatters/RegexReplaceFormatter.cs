using CECommon;
using CECommon.Interfaces;
using CECommon.Structures;
using CEActExtraction.Settings;
using System;
using System.Text.RegularExpressions;
using System.Threading;

namespace CEActValidation.Settings.FieldFormatters
{
    /// <summary>
    /// Replaces the matches of a regular expression in a value
    /// </summary>
    [Serializable]
    public class RegexReplaceFormatter : FieldFormatterBase
    {
        /// <summary>
        /// Pattern
        /// </summary>
        public string Pattern { get; set; }

        /// <summary>
        /// Replacement
        /// </summary>
        public string Replacement { get; set; }

        /// <summary>
        /// Execute
        /// </summary>
        public override void Execute(IFieldPopulator pop, ExtractionResult extractionResult, int processId, IProgress<ProgressMessage> progress, CancellationToken ct, SrcApplications srcApplication)
        {
            extractionResult.Value = Regex.Replace(extractionResult.Value, Pattern, Replacement);
        }
    }
}
