/*
 * Tests FlowConditionSettings and its routes: saving to and loading from XML, validation messages,
 * storing rules, formatters and script text so that a copy can be pasted back under each
 * RulePasteLogic, and the helpers that find and replace rule, formatter and script references.
 * Several tests point Scripting.SolutionFolder at new temporary folders and write script files
 * there, and pasted rules and formatters land in the static collections, so these tests must not
 * run in parallel.
 */
using CEActCondition.Settings;
using CEActValidation.Settings;
using CECommon;
using CEScripting;
using System;
using System.IO;
using System.Linq;
using System.Xml;
using Xunit;

namespace CEActCondition.Tests
{
    public class FlowConditionSettingsTests
    {
        /// <summary>
        /// Returns the text of the whole document, so two saves can be compared as strings.
        /// </summary>
        static string Save(FlowConditionSettings settings)
        {
            var xml = new XmlDocument();
            xml.AppendChild(settings.SaveToXml(xml));
            return xml.OuterXml;
        }

        static FlowConditionSettings Load(string xml, bool optional)
        {
            var doc = new XmlDocument();
            doc.LoadXml(xml);
            return (FlowConditionSettings)new FlowConditionSettings().LoadFromXml(doc.DocumentElement, optional);
        }

        [Fact]
        public void SaveAndLoad_RoundTripsAllRouteTypes()
        {
            var settings = new FlowConditionSettings() { Name = "Check", ProjectId = Guid.NewGuid(), Description = "By amount" };
            settings.Routes.Add(TestRoutes.Field("Field", "Amount", TestRoutes.Formatter("a", "b"), TestRoutes.Rule(".")));
            settings.Routes.Add(TestRoutes.Script("Script", "HighAmountCondition"));
            settings.Routes.Add(new FlowConditionRoute() { Name = "Else", DisplayName = "E", Description = "Otherwise" });

            var loaded = Load(Save(settings), false);

            // Saving the loaded copy again and comparing the text checks that every saved element
            // was read back, for a field route, a script route and a route with no type.
            Assert.Equal(Save(settings), Save(loaded));
            Assert.Equal("By amount", loaded.Description);
            Assert.IsType<FlowConditionTypeField>(loaded.Routes[0].FlowConditionTypeObject);
            Assert.Equal("HighAmountCondition", ((FlowConditionTypeScript)loaded.Routes[1].FlowConditionTypeObject).ScriptClass);
        }

        [Fact]
        public void Load_MissingElements_ThrowUnlessOptional_NoRoutesGivesYesAndNo()
        {
            // Only Name and ProjectId are present.
            var xml = "<Condition><Name>Check</Name><ProjectId>" + Guid.NewGuid() + "</ProjectId></Condition>";

            // A strict load throws at a missing element; an optional load leaves Description null
            // and, with no routes given, creates the two routes Yes and No.
            Assert.Throws<Exception>(() => Load(xml, false));
            var loaded = Load(xml, true);
            Assert.Null(loaded.Description);
            Assert.Equal(new[] { "Yes", "No" }, loaded.Routes.Select(p => p.Name));
        }

        [Fact]
        public void Validate_ReportsMissingFieldRuleFormatterAndScript()
        {
            Scripting.SolutionFolder = Directory.CreateTempSubdirectory().FullName;
            // ClassNameExists searches every folder below SolutionFolder and ignores case, so R4's
            // "EXISTING" is expected to find this file and give no message.
            Scripting.OverwriteDocument("Other", "Existing", "class Existing {}");
            // Designer is set only around Validate and reset afterwards so that later tests see
            // Undefined.
            Global.ExecutingAssembly = ExecutingAssembly.Designer;
            var empty = new FlowConditionRoute() { Name = "R1" };
            empty.UpdateFlowConditionType(FlowConditionTypes.ValidateField);
            // R2 has a field but its rule and formatter ids match no collection item, since
            // GetItem returns null for them.
            var gone = TestRoutes.Field("R2", "Amount", null, null);
            ((FlowConditionTypeField)gone.FlowConditionTypeObject).ValidationRuleId = Guid.NewGuid();
            ((FlowConditionTypeField)gone.FlowConditionTypeObject).FormatterId = Guid.NewGuid();
            var settings = new FlowConditionSettings();
            settings.Routes.AddRange(new[] { empty, gone, TestRoutes.Script("R3", "NoSuchScript"), TestRoutes.Script("R4", "EXISTING") });

            var results = settings.Validate();
            Global.ExecutingAssembly = ExecutingAssembly.Undefined;

            // One message for each fault, in route order, with R2's formatter message before its
            // rule message; R4 adds none.
            Assert.Equal(new[] {
                "R1: Conditional execution: Extractionfield has no valid field set",
                "R1: Conditional execution: Extractionfield validation rule must be set",
                "R2: Conditional execution: Extractionfield formatter was set but does not exist",
                "R2: Conditional execution: Extractionfield validation rule was set but does not exist",
                "R3: Conditional execution: Flow condition script class is selected but cannot be found in the script solution." }, results.Select(p => p.ErrString));
            // A missing script counts only as Low.
            Assert.Equal(ValidateResult.Weights.Low, results.Last().Weight);
        }

        [Fact]
        public void StoreCopyAndPaste_CarriesRulesAndScripts()
        {
            Scripting.SolutionFolder = Directory.CreateTempSubdirectory().FullName;
            Scripting.OverwriteDocument(FlowConditionTypeScript.FolderName, "PasteCondition", "class PasteCondition {}");
            var rule = TestRoutes.Rule("^x$");
            var formatter = TestRoutes.Formatter("a", "b");
            var settings = new FlowConditionSettings();
            settings.Routes.AddRange(new[] { TestRoutes.Field("F", "Amount", formatter, rule), TestRoutes.Script("S", "PasteCondition") });

            // StoreItems runs before the clone so that the binary deep copy carries the rule, the
            // formatter and the script text; the copy is what gets pasted.
            settings.StoreItems();
            var copy = ObjectCopier.Clone(settings);
            var field = (FlowConditionTypeField)copy.Routes[0].FlowConditionTypeObject;
            var script = (FlowConditionTypeScript)copy.Routes[1].FlowConditionTypeObject;
            // The assignment switches to an empty solution folder, standing for the target
            // project, before the script path is built.
            var folder = Path.Combine(Scripting.SolutionFolder = Directory.CreateTempSubdirectory().FullName, FlowConditionTypeScript.FolderName);

            // AddAlways keeps the rule id and writes the stored script text.
            copy.UpdateFromStored(RulePasteLogic.AddAlways);
            Assert.Equal(rule.Id, field.ValidationRuleId);
            Assert.Equal("class PasteCondition {}", File.ReadAllText(Path.Combine(folder, "PasteCondition.cs")));
            // Without newName or overwrite, AddDocument throws because the pasted class now
            // exists; a missing document yields the default text.
            Assert.Throws<Exception>(() => Scripting.AddDocument(FlowConditionTypeScript.FolderName, "PasteCondition", "other", false, false));
            Assert.Equal("none", Scripting.DocumentLoadAndGetText("NoSuchScript", FlowConditionTypeScript.FolderName, "none", true, false));

            File.WriteAllText(Path.Combine(folder, "PasteCondition.cs"), "changed");
            // Replace writes the stored text back over the changed file, and ReplaceItemGlobal
            // removes entries with the same id before adding, so GetItem returns the field's own
            // objects.
            copy.UpdateFromStored(RulePasteLogic.Replace);
            Assert.Same(field.ValidationRule, ValidationRulesCollection.GetItem(rule.Id));
            Assert.Same(field.Formatter, FieldFormattersCollection.GetItem(formatter.Id));
            Assert.Equal("class PasteCondition {}", File.ReadAllText(Path.Combine(folder, "PasteCondition.cs")));

            // AddNew gives new ids; for the script, AddDocument tries PasteCondition1 (i = 1),
            // finds it free and replaces the whole word PasteCondition in the text.
            copy.UpdateFromStored(RulePasteLogic.AddNew);
            Assert.NotEqual(rule.Id, field.ValidationRuleId);
            Assert.NotEqual(formatter.Id, field.FormatterId);
            Assert.Same(field.ValidationRule, ValidationRulesCollection.GetItem(field.ValidationRuleId));
            Assert.Same(field.Formatter, FieldFormattersCollection.GetItem(field.FormatterId));
            Assert.Equal("PasteCondition1", script.ScriptClass);
            Assert.Equal("class PasteCondition1 {}", File.ReadAllText(Path.Combine(folder, "PasteCondition1.cs")));

            // After UnStoreItems the stored script is gone; a fresh rule id that no collection
            // item has leaves ValidationRule null.
            copy.UnStoreItems();
            Assert.Null(script.StoredScript);
            field.ValidationRuleId = Guid.NewGuid();
            Assert.Null(field.ValidationRule);
        }

        /// <summary>
        /// Builds a field route with the given ids, a route with no type and two script routes
        /// naming Invoice in different case.
        /// </summary>
        static FlowConditionSettings RoutesWithIdsAndScripts(Guid ruleId, Guid formatterId)
        {
            var settings = new FlowConditionSettings();
            var field = TestRoutes.Field("F", "Amount", null, null);
            ((FlowConditionTypeField)field.FlowConditionTypeObject).ValidationRuleId = ruleId;
            ((FlowConditionTypeField)field.FlowConditionTypeObject).FormatterId = formatterId;
            settings.Routes.AddRange(new[] { field, new FlowConditionRoute(), TestRoutes.Script("S1", "Invoice"), TestRoutes.Script("S2", "INVOICE") });
            return settings;
        }

        [Fact]
        public void HasAndReplaceRuleAndFormatterIds()
        {
            Guid rule = Guid.NewGuid(), formatter = Guid.NewGuid(), other = Guid.NewGuid();
            var settings = RoutesWithIdsAndScripts(rule, formatter);

            Assert.True(settings.HasValidationRuleId(rule));
            // A rule id does not count as a formatter id, nor the other way round.
            Assert.False(settings.HasValidationRuleId(formatter));
            settings.ReplaceValidationRuleId(rule, other);
            Assert.True(settings.HasValidationRuleId(other) && !settings.HasValidationRuleId(rule));

            Assert.True(settings.HasFormatterId(formatter));
            Assert.False(settings.HasFormatterId(rule));
            settings.ReplaceFormatterId(formatter, other);
            Assert.True(settings.HasFormatterId(other) && !settings.HasFormatterId(formatter));
        }

        [Fact]
        public void HasScriptCntAndReplaceScript_IgnoreCase()
        {
            var settings = RoutesWithIdsAndScripts(Guid.NewGuid(), Guid.NewGuid());

            // Both script routes count despite the case, and ReplaceScript renames both.
            Assert.Equal(2, settings.HasScriptCnt("invoice"));
            settings.ReplaceScript("Invoice", "Order");
            Assert.Equal(0, settings.HasScriptCnt("Invoice"));
            Assert.Equal(2, settings.HasScriptCnt("Order"));
        }

        [Fact]
        public void UpdateFlowConditionType_GivesEachTypeItsSettings()
        {
            var route = new FlowConditionRoute();

            route.UpdateFlowConditionType(FlowConditionTypes.ValidateField);
            Assert.IsType<FlowConditionTypeField>(route.FlowConditionTypeObject);
            route.UpdateFlowConditionType(FlowConditionTypes.ExecuteScript);
            var script = route.FlowConditionTypeObject;
            Assert.IsType<FlowConditionTypeScript>(script);
            // Choosing the same type again keeps the same settings object; AlwaysTrue has none,
            // and the value cast from 9 throws.
            route.UpdateFlowConditionType(FlowConditionTypes.ExecuteScript);
            Assert.Same(script, route.FlowConditionTypeObject);
            route.UpdateFlowConditionType(FlowConditionTypes.AlwaysTrue);
            Assert.Null(route.FlowConditionTypeObject);
            Assert.Throws<Exception>(() => route.UpdateFlowConditionType((FlowConditionTypes)9));
        }
    }
}
