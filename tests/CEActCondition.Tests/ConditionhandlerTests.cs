/*
 * Tests how Conditionhandler picks a route of a FlowConditionSettings for a document: each test
 * builds routes through TestRoutes, runs them on a TestDocument and checks the returned route id,
 * which is Guid.Empty when no route matches, along with the messages gathered in ProgressLog.
 * Field routes format and validate an extracted value, and script routes run a class from the
 * compiled scripts assembly that the static constructor loads once. Parallel runs are turned off
 * for the whole test assembly because tests here and in FlowConditionSettingsTests share static
 * state.
 */
using CEActCondition.Settings;
using CECommon.Interfaces;
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace CEActCondition.Tests
{
    public class ConditionhandlerTests
    {
        static readonly Guid ScriptsProjectId = new Guid("6f0c3d1e-2b7a-4c59-9e84-0d5a1f3b7c22");

        readonly ProgressLog progress = new ProgressLog();

        /// <summary>
        /// The assembly file name is built from ScriptsProjectId; the missing-assembly test expects
        /// any other ProjectId to find no loaded assembly.
        /// </summary>
        static ConditionhandlerTests()
        {
            //as the running program loads the compiled script solution of the project
            Assembly.LoadFrom(Path.Combine(AppContext.BaseDirectory, "Scripts." + ScriptsProjectId + ".dll"));
        }

        static FlowConditionSettings Condition(params FlowConditionRoute[] routes)
        {
            return new FlowConditionSettings() { Name = "Check", ProjectId = ScriptsProjectId, Routes = routes.ToList() };
        }

        Guid Execute(FlowConditionSettings settings, IDocumentProcess doc)
        {
            // Every handler gets process id 7, which the script test expects to see on each
            // progress message.
            return new Conditionhandler(progress, 7, CancellationToken.None).Execute(doc, settings, null);
        }

        [Fact]
        public void Execute_ReturnsFirstMatchingRoute()
        {
            var doc = new TestDocument("Amount=1.500");
            // "1.500" fails ^[0-9]+$ as it is, but the formatter strips every non-digit to give
            // "1500", which passes; the field is written AMOUNT, so the lookup is expected to
            // ignore case.
            var amount = TestRoutes.Field("Amount", "AMOUNT", TestRoutes.Formatter("[^0-9]", ""), TestRoutes.Rule("^[0-9]+$"));
            var settings = Condition(TestRoutes.Field("Iban", "Iban", null, TestRoutes.Rule(".")), amount, new FlowConditionRoute());

            // The Iban route comes first, but its field does not exist, so it is skipped with one
            // message; the amount route then wins before the empty third route is reached, and the
            // document value stays "1.500".
            Assert.Equal(amount.Id, Execute(settings, doc));
            Assert.Equal("1.500", doc.Results.Results[0].Value);
            Assert.Equal("Extractionfield Iban does not exist and will be ignored", progress.Messages.Single().Message);
        }

        [Fact]
        public void Execute_ValidateField_RuleFailsFormatterThrowsOrNoRule_NoMatch()
        {
            // Three ways to fail: "1.500" breaks the rule, "(" is an invalid pattern that makes
            // Regex.Replace throw, and the last route has no rule; the throw must not escape.
            var settings = Condition(
                TestRoutes.Field("Fails", "Amount", null, TestRoutes.Rule("^[0-9]+$")),
                TestRoutes.Field("Throws", "Amount", TestRoutes.Formatter("(", ""), TestRoutes.Rule(".")),
                TestRoutes.Field("NoRule", "Amount", null, null));

            Assert.Equal(Guid.Empty, Execute(settings, new TestDocument("Amount=1.500")));
        }

        [Fact]
        public void Execute_ValidateField_WithoutExtractionResults_Throws()
        {
            var settings = Condition(TestRoutes.Field("Amount", "Amount", null, TestRoutes.Rule(".")));

            var ex = Assert.Throws<Exception>(() => Execute(settings, new TestDocument() { Results = null }));
            Assert.StartsWith("Extraction results do not exist", ex.Message);
        }

        [Fact]
        public void Execute_RunsScriptClassOfProjectAssembly()
        {
            // The lowercase class name is expected to find HighAmountCondition.
            var route = TestRoutes.Script("High", "highamountcondition");
            var settings = Condition(route);

            Assert.Equal(route.Id, Execute(settings, new TestDocument("Amount=1500")));
            Assert.Equal(Guid.Empty, Execute(settings, new TestDocument("Amount=15")));
            // LogMsg writes ConditionName/RouteName as Default and LogInfo writes the amount as
            // UserMessage; Take(2) skips the messages of the second run.
            Assert.Equal(new[] { "Check/High Default", "Amount 1500 UserMessage" }, progress.Messages.Take(2).Select(p => p.Message + " " + p.ProgressType));
            Assert.All(progress.Messages, p => Assert.Equal(7, p.ProcessId));
        }

        [Fact]
        public void Execute_Script_MissingClassOrAssembly_Throws()
        {
            var settings = Condition(TestRoutes.Script("Missing", "Missing"));
            var doc = new TestDocument("Amount=1500");

            Assert.Equal("Script activity condition 'Missing' has no corresponding class in scripting solution", Assert.Throws<Exception>(() => Execute(settings, doc)).Message);
            settings.ProjectId = Guid.NewGuid();
            Assert.Equal("Scripting assembly was not loaded", Assert.Throws<Exception>(() => Execute(settings, doc)).Message);
        }
    }
}
