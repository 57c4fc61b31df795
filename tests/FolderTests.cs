/*
 * Drives the example host against the unit test module in this process. A one-time Start loads and
 * initializes the module, each test starts with cleared results, commands go through Host.Execute
 * with a StringReader as the typed answer, and Printed captures what they write. The folder,
 * tokens and BreakOnAssertion are static and kept between tests, so tests that change them set
 * them back.
 */
using System;
using System.IO;
using System.Linq;
using DecisionsFramework.ServiceLayer;
using DecisionsFramework.ServiceLayer.Actions.Common;
using DecisionsFramework.ServiceLayer.Services.Folder;
using DecisionsFramework.Utilities.FrameworkUnitTests;
using Example;
using NUnit.Framework;

namespace Tests
{
    // No [TestFixture] on the project's own tests, so that "All" run inside a test does not find them.
    public class FolderTests
    {
        /// <summary>
        /// Load with no paths loads only the unit test module. No services are registered, since
        /// these tests call no service.
        /// </summary>
        [OneTimeSetUp]
        public void Start() => Host.Start(Host.Load());

        /// <summary>
        /// Results are static and shared by all tests. Clearing them makes counts such as the two
        /// results in ClearResultsAsksAndClearsOnlyOnYes depend only on the current test.
        /// </summary>
        [SetUp]
        public void ClearResults() => UnitTestController.ClearTestResults();

        /// <summary>What the action printed to the console.</summary>
        internal static string Printed(Action action)
        {
            // The console is restored in finally, so a throwing action cannot leave later tests
            // writing into this buffer. The exception still propagates and nothing is returned.
            TextWriter console = Console.Out;
            var output = new StringWriter();
            Console.SetOut(output);
            try
            {
                action();
            }
            finally
            {
                Console.SetOut(console);
            }
            return output.ToString();
        }

        /// <summary>Runs the command as the example does and gives what it printed.</summary>
        private static string Run(string command, string answer = "") => Printed(() => Host.Execute(command, new StringReader(answer)));

        /// <summary>
        /// Each result reads as Class.Test: Outcome, plus " - message" when there is one.
        /// </summary>
        private static string[] Results() => UnitTestController.Results.Select(r => r.ToString()).ToArray();

        [Test]
        public void InitializeCreatesTheFolderAndASecondStartKeepsIt()
        {
            Folder folder = Host.Folder;
            Assert.That(new[] { folder.FolderID, folder.EntityName, folder.EntityFolderID, folder.FolderBehaviorType }, Is.EqualTo(new[]
            {
                "UNIT-TEST-FOLDER", "Framework Unit Tests", Constants.PERFORMANCE_FOLDER_ID,
                "Decisions.Core.UnitTests.TestInfrastructure.UnitTestFolderBehavior"
            }));
            // A second Start must keep the stored rename, meaning initialization does not
            // overwrite an existing folder. The name is set back afterwards for the other tests,
            // though a failed assertion skips that.
            folder.EntityName = "Renamed";
            folder.Store();
            Host.Start(Host.Load());
            Assert.That(Host.Folder.EntityName, Is.EqualTo("Renamed"));
            folder.EntityName = "Framework Unit Tests";
            folder.Store();
        }

        [Test]
        public void TheStoredBehaviourGivesPageReportsAndOfTheProposedActionsOnlyNavigation()
        {
            Folder folder = Host.Folder;
            DefaultFolderBehavior behavior = Host.Behavior(folder);
            Assert.That(behavior.GetDefaultPageName(folder), Is.EqualTo("Unit Test Dashboard"));
            Assert.That(behavior.GetFolderReports(folder).OrderBy(r => r.Order).Select(r => r.ReportName),
                Is.EqualTo(new[] { "Unit Test Results By Class", "Unit Test Results By Date", "Unit Tests" }));
            // Delete Folder was proposed but is not expected here, so the behaviour must drop it
            // while keeping Go to Parent Folder last.
            Assert.That(Host.Actions(folder).Select(a => a.Name), Is.EqualTo(new[]
            {
                "By Class", "All", "By Category", "Start Debugger", "Clear Results", "Break on Assertion", "Go to Parent Folder"
            }));
        }

        [Test]
        public void ByClassRunsOnlyTheSelectedClassesThroughBothRunnersAndLogsEachResult()
        {
            // Index 0 relies on By Class coming first, as the previous test expects.
            var byClass = (AddStringMultiSelectionAction)Host.Actions(Host.Folder)[0];
            Assert.That(byClass.Options, Is.EqualTo(new[] { "NativeSample", "SampleFixture" }));

            string output = Run("By Class: SampleFixture");
            // EquivalentTo leaves the order of test cases within a class unchecked.
            Assert.That(Results(), Is.EquivalentTo(new[] { "SampleFixture.Passes: Passed", "SampleFixture.Fails: Failed - fails on purpose" }));
            output += Run("By Class: NativeSample");
            // Skip(2) passes over the SampleFixture results, which stay kept from the first run.
            Assert.That(Results().Skip(2), Is.EquivalentTo(new[] { "NativeSample.Works: Passed", "NativeSample.Breaks: Failed - broken" }));
            // Every result must also appear in the output as an error line tagged Tests.
            Assert.That(Results().Select(r => "[ERROR] [Tests] " + r), Has.All.Matches<string>(output.Contains));
        }

        [Test]
        public void AllRunsEveryTestAndByCategoryOnlyThatCategorysTests()
        {
            Run("All");
            Assert.That(Results(), Is.EquivalentTo(new[]
            {
                "NativeSample.Works: Passed", "NativeSample.Breaks: Failed - broken",
                "SampleFixture.Passes: Passed", "SampleFixture.Fails: Failed - fails on purpose"
            }));
            // Clearing here keeps the category run's results apart from those of All.
            UnitTestController.ClearTestResults();
            Assert.That(((AddStringMultiSelectionAction)Host.Actions(Host.Folder)[2]).Options, Is.EqualTo(new[] { "Slow" }));
            Run("By Category: Slow");
            // Only Fails carries Slow. With categories given, RunUnitTests skips IUnitTest
            // classes, so NativeSample does not run.
            Assert.That(Results(), Is.EqualTo(new[] { "SampleFixture.Fails: Failed - fails on purpose" }));
        }

        [Test]
        public void ClearResultsAsksAndClearsOnlyOnYes()
        {
            Run("By Class: NativeSample");
            // Answering no still prints the question but keeps NativeSample's two results.
            Assert.That(Run("Clear Results", "no"), Does.Contain("Are you sure you want to clear current unit tests results?"));
            Assert.That(Results(), Has.Length.EqualTo(2));
            Run("Clear Results", "yes");
            Assert.That(Results(), Is.Empty);
        }

        [Test]
        public void TheAssertionToggleSwitchesAndTheDebuggerFailureIsReported()
        {
            // The toggle renames its action on each use. Switching it back leaves the flag false
            // for later tests.
            Run("Break on Assertion");
            Assert.That(UnitTestController.BreakOnAssertion, Is.True);
            Assert.That(Host.Actions(Host.Folder).Select(a => a.Name), Does.Contain("Do Not Break on Assertion").And.No.Contain("Break on Assertion"));
            Run("Do Not Break on Assertion");
            Assert.That(UnitTestController.BreakOnAssertion, Is.False);
            // The handler's NotImplementedException is caught and reported by Execute rather than
            // failing the test.
            Assert.That(Run("Start Debugger"), Does.Contain("Start Debugger failed: NotImplementedException"));
        }
    }
}
