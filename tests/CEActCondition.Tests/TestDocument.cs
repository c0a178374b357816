/*
 * Supplies a document for tests whose extraction results are built from "Name=Value" strings and
 * exposed through the document interface.
 */
using CEActExtraction.Settings;
using CECommon.Interfaces;
using System.Linq;

namespace CEActCondition.Tests
{
    /// <summary>
    /// A document whose extraction gave the values "Name=Value"
    /// </summary>
    public class TestDocument : IDocumentProcess
    {
        public TestDocument(params string[] fields)
        {
            // Each string is split at '=': the first part becomes the field name and the second
            // the value, so "Total=12" gives Total with 12; a string without '=' throws.
            Results.Results.AddRange(fields.Select(p => p.Split('=')).Select(p => new ExtractionResult() { ExtractionField = new ExtractionField() { Name = p[0] }, Value = p[1] }));
        }

        public ExtractionResults Results { get; set; } = new ExtractionResults();

        /// <summary>
        /// Returns the same object as Results, so changes made through either one show in both.
        /// </summary>
        public IExtractionResults ExtractionResults => Results;
    }
}
