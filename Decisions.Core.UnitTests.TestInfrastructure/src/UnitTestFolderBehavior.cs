/*
 * Sets up a folder as a dashboard for running framework unit tests. GetFolderActions builds the
 * folder's action list: run by class, run all, run by category, launch the debugger, clear
 * results, and one break-on-assertion toggle. Of the proposed actions, it keeps only the
 * navigation ones. Class names checked by the user go to RunTests, which finds matching types by
 * reflection and hands them to UnitTestController. The break-on-assertion flag lives on
 * UnitTestController, so the toggle offered depends on its value when the actions are built.
 * Initialize creates the folder record that points back to this behavior, and GetFolderReports
 * names three fixed reports for it.
 */
namespace Decisions.Core.UnitTests.TestInfrastructure
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using DecisionsFramework.Data.ORMapper;
    using DecisionsFramework.ServiceLayer;
    using DecisionsFramework.ServiceLayer.Actions;
    using DecisionsFramework.ServiceLayer.Actions.Common;
    using DecisionsFramework.ServiceLayer.Services.Accounts;
    using DecisionsFramework.ServiceLayer.Services.Folder;
    using DecisionsFramework.ServiceLayer.Services.Report;
    using DecisionsFramework.ServiceLayer.Utilities;
    using DecisionsFramework.Utilities;
    using DecisionsFramework.Utilities.FrameworkUnitTests;
    using NUnit.Framework;
    using System.Diagnostics;
    using DecisionsFramework;
    using static DecisionsFramework.Log;

    public class UnitTestFolderBehavior: DefaultFolderBehavior, IInitializable
    {
        /// <summary>
        /// The list is rebuilt on every call, so the test names, categories and toggle label
        /// reflect the state at the moment the folder asks for its actions.
        /// </summary>
        public override BaseActionType[] GetFolderActions(Folder folder, BaseActionType[] proposedActions, EntityActionType[] types)
        {
            List<BaseActionType> actions = new List<BaseActionType>();
            // The checkbox choices come from GetUnitTestNames at build time; the names the user
            // checks arrive in RunTests as its answer array.
            actions.Add((
                new AddStringMultiSelectionAction("By Class", null, "Run Tests", this.RunTests,
                    MakeMultiSelectionType.CheckBox, "Run Tests", "Tests Names", new string[0],
                    GetUnitTestNames())
                {
                    RefreshScope = ActionRefreshScope.Folder
                }));
            // Calls RunUnitTests with no arguments, so no category filter is applied here.
            actions.Add((new SimpleAction("All", "Run Tests", ()=> UnitTestController.RunUnitTests())
                {
                    RefreshScope = ActionRefreshScope.Folder
                }));
            // Category choices come from UnitTestController; the checked ones go to
            // RunTestsByCategory.
            actions.Add(
                new AddStringMultiSelectionAction("By Category", null, "Run Tests", this.RunTestsByCategory,
                    MakeMultiSelectionType.CheckBox, "Run Tests", "Category Names", new string[0],
                    UnitTestController.GetUnitTestCategories())
                {
                    RefreshScope = ActionRefreshScope.Folder
                });
            actions.Add(new SimpleAction("Start Debugger", "Debugger", () => Debugger.Launch())
                {
                    DisplayType = ActionDisplayType.Graphical
                });
            actions.Add(new YesNoAction("Clear Results", "Clears the Unit Tests results", (context, id) =>
            {
                UnitTestController.ClearTestResults();
            }, "Clear Results", "Are you sure you want to clear current unit tests results?")
            {
                DisplayType = ActionDisplayType.Contextual
            });

            // Only one of the two toggles is added: when the flag is true the user sees "Do Not
            // Break on Assertion", which sets it to false, and when it is false the opposite
            // action is shown.
            if (UnitTestController.BreakOnAssertion)

            {
                actions.Add(new SimpleAction("Do Not Break on Assertion", "Debugger",
                    () =>
                    {
                        UnitTestController.BreakOnAssertion = false;
                    }) {DisplayType = ActionDisplayType.Graphical});
            }
            else
            {
                actions.Add(new SimpleAction("Break on Assertion", "Debugger", () =>
                {
                    UnitTestController.BreakOnAssertion = true;
                }){DisplayType = ActionDisplayType.Graphical});
            }
           

            // Every proposed action except NavigateToFolderAction is dropped, so the default
            // folder actions are replaced by the test actions above.
            actions.AddRange(proposedActions.Where(a => a is NavigateToFolderAction));
            return  actions.ToArray();
        }

        /// <summary>
        /// answer holds the checked category names and is passed straight through as the category
        /// filter.
        /// </summary>
        private void RunTestsByCategory(AbstractUserContext usercontext, string entityid, string[] answer)
        {
            UnitTestController.RunUnitTests(category: answer);
        }

        /// <summary>
        /// Collects simple type names, without namespaces, from both searches. A name shared by two
        /// types, or a type found by both searches, therefore appears more than once in the sorted
        /// list.
        /// </summary>
        private string[] GetUnitTestNames()
        {
            List<String> result = new List<string>();

            // Find all unit tests of IUnitTest type.

            result.AddRange(TypeUtilities.FindAllPublicTypes(typeof(IUnitTest)).Select(s => s.Name));

            
            // Find all public classes that has NUnit TestFixture Attribute.
            result.AddRange(TypeUtilities.FindAllPublicTypeWithAttribute(typeof(TestFixtureAttribute)).Select(s => s.Name));

            // Sorting.
            return result.OrderBy(s=>s).ToArray();
           
        }
        /// <summary>
        /// Matching uses the simple type Name, so one checked name runs every public type with that
        /// name in either set. When answer is empty, nothing runs. Each result's ToString is
        /// written at error level under the "Tests" tag.
        /// </summary>
        private void RunTests(AbstractUserContext usercontext, string entityid, string[] answer)
        {
            Type[] unitTests = TypeUtilities.FindAllPublicTypes(typeof (IUnitTest));
            foreach (var unitTest in unitTests)
            {
                if (answer.Contains(unitTest.Name))
                {
                    var results = UnitTestController.RunNativeUnitTest(unitTest);
                    Array.ForEach(results, o =>
                        new Log(tag: "Tests").Error(o.ToString()));
                }
            }
            
            // run nUnit tests.
            Type[] nunitTests = TypeUtilities.FindAllPublicTypeWithAttribute(typeof(TestFixtureAttribute));

            // The NUnit fixtures are checked after the IUnitTest types, so a class found by both
            // searches is run twice.
            foreach (var nunitTest in nunitTests)
            {
                if (answer.Contains(nunitTest.Name))
                {
                    var results = UnitTestController.RunNUnitTest(nunitTest);
                    Array.ForEach(results, o => new Log(tag: "Tests").Error(o.ToString()));
                }
            }
      
        }

       

        public override string GetDefaultPageName(Folder folder)
        {
            return "Unit Test Dashboard";
        }

        /// <summary>
        /// The report ids are fixed identifiers, and Order 0 to 2 sets the sequence in which the
        /// three reports are listed.
        /// </summary>
        public override DefaultFolderReport[] GetFolderReports(Folder f)
        {
            var reports = new List<DefaultFolderReport>();
            reports.Add(
                new DefaultFolderReport()
                {
                    Order = 0,
                    ReportId = "e3a625c4-9a38-4387-b855-309cf4aab2cd",
                    ReportName = "Unit Test Results By Class"
                });
            reports.Add(
                new DefaultFolderReport()
                {
                    Order = 1,
                    ReportId = "f06166c5-45d0-4e5d-8b2f-0a682f47333a",
                    ReportName = "Unit Test Results By Date"
                });
            reports.Add(
                new DefaultFolderReport()
                {
                    Order = 2,
                    ReportId = "7bcefed7-eeec-4650-8999-78804c61bf7e",
                    ReportName = "Unit Tests"
                });
            return reports.ToArray();
        }

        /// <summary>
        /// The record is created only when fetching "UNIT-TEST-FOLDER" returns null, so repeated
        /// initialization does not store a duplicate. The folder is placed under the performance
        /// folder, and its FolderBehaviorType is this class's full name, which ties the folder to
        /// this behavior.
        /// </summary>
        public void Initialize()
        {
            ORM<Folder> unitTestOrm = new ORM<Folder>();
            if (unitTestOrm.Fetch("UNIT-TEST-FOLDER") == null)
            {
                Folder myFolder = new Folder();
                myFolder.EntityFolderID = DecisionsFramework.ServiceLayer.Constants.PERFORMANCE_FOLDER_ID;
                myFolder.FolderID = "UNIT-TEST-FOLDER";
                myFolder.EntityName = "Framework Unit Tests";
                myFolder.FolderBehaviorType = this.GetType().FullName;
                myFolder.Store();
            }
        }
    }
}
