/*
 * Builds flow condition routes for tests. Field makes a route that formats and validates one
 * extraction field, and Script makes one that runs a script class. Rule and Formatter create regex
 * rules and formatters and register them globally, so they are made before being passed to Field.
 */
using CEActCondition.Settings;
using CEActValidation.Settings;
using CEActValidation.Settings.FieldFormatters;
using CEActValidation.Settings.ValidationRules;

namespace CEActCondition.Tests
{
    /// <summary>
    /// Builds routes as the designer does, with rules and formatters registered in the project
    /// </summary>
    public static class TestRoutes
    {
        public static FlowConditionRoute Field(string name, string fieldName, FieldFormatterBase formatter, ValidationRuleBase rule)
        {
            var route = new FlowConditionRoute() { Name = name };
            // The type must be set before the cast on the next line, which expects
            // FlowConditionTypeObject to be a FlowConditionTypeField from then on.
            route.UpdateFlowConditionType(FlowConditionTypes.ValidateField);
            var field = (FlowConditionTypeField)route.FlowConditionTypeObject;
            field.ExtractionFieldName = fieldName;
            field.Formatter = formatter;
            field.ValidationRule = rule;
            return route;
        }

        public static FlowConditionRoute Script(string name, string scriptClass)
        {
            var route = new FlowConditionRoute() { Name = name };
            // Same order as in Field: ExecuteScript is set first, then the type object is cast to
            // FlowConditionTypeScript.
            route.UpdateFlowConditionType(FlowConditionTypes.ExecuteScript);
            ((FlowConditionTypeScript)route.FlowConditionTypeObject).ScriptClass = scriptClass;
            return route;
        }

        public static RegexValidationRule Rule(string pattern)
        {
            var rule = new RegexValidationRule() { Pattern = pattern };
            // Registered globally, as the designer registers project rules.
            ValidationRulesCollection.AddItemGlobal(rule, false);
            return rule;
        }

        public static RegexReplaceFormatter Formatter(string pattern, string replacement)
        {
            var formatter = new RegexReplaceFormatter() { Pattern = pattern, Replacement = replacement };
            // Registered the same way in the formatters collection.
            FieldFormattersCollection.AddItemGlobal(formatter, false);
            return formatter;
        }
    }
}
