/*
 * Configures the condition module as a host would and routes one document built from Name=Value
 * arguments. After global formatter and rule registration and the scripts assembly load, it builds
 * a condition with field, script and fallback routes, round-trips it through XML, validates it,
 * runs it and names the returned route.
 */
using CEActCondition;
using CEActCondition.Settings;
using CEActExtraction.Settings;
using CEActValidation.Settings;
using CEActValidation.Settings.FieldFormatters;
using CEActValidation.Settings.ValidationRules;
using CEScripting;
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Xml;

namespace FlowConditionExample
{
    /// <summary>
    /// Sets up the module as the running program does and routes one document: Name=Value arguments
    /// </summary>
    public class Program
    {
        public static void Main(string[] args)
        {
            var projectId = new Guid("6f0c3d1e-2b7a-4c59-9e84-0d5a1f3b7c22");
            Scripting.SolutionFolder = Path.Combine(AppContext.BaseDirectory, "Scripts");
            var formatter = new RegexReplaceFormatter() { Pattern = "\\s", Replacement = "" };
            // newId false keeps the constructor Id, and the IBAN route below refers to this same
            // object.
            FieldFormattersCollection.AddItemGlobal(formatter, false);
            // Matches DE followed by exactly 20 digits and nothing else.
            var rule = new RegexValidationRule() { Pattern = "^DE[0-9]{20}$" };
            ValidationRulesCollection.AddItemGlobal(rule, false);
            Assembly.LoadFrom(Path.Combine(AppContext.BaseDirectory, "Scripts." + projectId + ".dll"));

            var iban = new FlowConditionRoute() { Name = "German IBAN" };
            iban.UpdateFlowConditionType(FlowConditionTypes.ValidateField);
            var field = (FlowConditionTypeField)iban.FlowConditionTypeObject;
            field.ExtractionFieldName = "Iban";
            field.Formatter = formatter;
            field.ValidationRule = rule;
            var highAmount = new FlowConditionRoute() { Name = "High amount" };
            highAmount.UpdateFlowConditionType(FlowConditionTypes.ExecuteScript);
            ((FlowConditionTypeScript)highAmount.FlowConditionTypeObject).ScriptClass = "HighAmountCondition";
            var condition = new FlowConditionSettings() { Name = "Invoice", ProjectId = projectId };
            condition.Routes.AddRange(new[] { iban, highAmount, new FlowConditionRoute() { Name = "Other" } });

            var xml = new XmlDocument();
            xml.AppendChild(condition.SaveToXml(xml));
            // From here on condition is the copy read back from XML, so routing and the name
            // lookup use the reloaded routes.
            condition = (FlowConditionSettings)new FlowConditionSettings().LoadFromXml(xml.DocumentElement, false);
            var messages = condition.Validate();
            Console.WriteLine("Validate: " + messages.Count + " message(s)");
            messages.ForEach(p => Console.WriteLine("Validate: " + p.ErrString));

            var results = new ExtractionResults();
            // Each argument splits at its first '=': Amount=1500.50 gives field Amount with value
            // 1500.50, while an argument with no '=' makes p[1] throw.
            results.Results.AddRange(args.Select(p => p.Split('=', 2)).Select(p => new ExtractionResult() { ExtractionField = new ExtractionField() { Name = p[0] }, Value = p[1] }));
            var routeId = new Conditionhandler(new ConsoleProgress(), 1, CancellationToken.None).Execute(new Document() { ExtractionResults = results }, condition, null);
            // If no route has the returned id, the name is null and only "Route: " is printed.
            Console.WriteLine("Route: " + condition.Routes.FirstOrDefault(p => p.Id == routeId)?.Name);
        }
    }
}
