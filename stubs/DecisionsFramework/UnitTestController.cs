// Stand-in for the host framework (DecisionsFramework), which is not in this repo: runs IUnitTest classes
// and NUnit fixtures in this process, and keeps their results and the values posted to running tests.
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Reflection;
using System.Security;
using DecisionsFramework.Utilities;
using NUnit.Framework;
using NUnit.Framework.Api;
using NUnit.Framework.Interfaces;
using NUnit.Framework.Internal;

namespace DecisionsFramework.Utilities.FrameworkUnitTests
{
    /// <summary>A class whose public parameterless void methods are each a test.</summary>
    public interface IUnitTest
    {
    }

    public class UnitTestResult
    {
        public UnitTestResult(string className, string testName, string outcome, string message)
        {
            ClassName = className;
            TestName = testName;
            Outcome = outcome;
            Message = message;
        }

        public string ClassName { get; }

        public string TestName { get; }

        /// <summary>Passed or Failed, or another NUnit status.</summary>
        public string Outcome { get; }

        public string Message { get; }

        public override string ToString() =>
            ClassName + "." + TestName + ": " + Outcome + (string.IsNullOrEmpty(Message) ? "" : " - " + Message.Trim());
    }

    public static class UnitTestController
    {
        private static readonly List<UnitTestResult> results = new List<UnitTestResult>();
        private static readonly Dictionary<string, List<string>> tokens = new Dictionary<string, List<string>>();

        /// <summary>A failing test breaks into an attached debugger.</summary>
        public static bool BreakOnAssertion { get; set; }

        /// <summary>The results kept since they were last cleared, in the order they ran.</summary>
        public static UnitTestResult[] Results
        {
            get
            {
                lock (results)
                    return results.ToArray();
            }
        }

        public static void ClearTestResults()
        {
            lock (results)
                results.Clear();
        }

        public static void AddToken(string category, string value)
        {
            lock (tokens)
            {
                if (!tokens.TryGetValue(category, out List<string> values))
                    tokens[category] = values = new List<string>();
                values.Add(value);
            }
        }

        /// <summary>The values posted under the category, in the order they came.</summary>
        public static string[] GetTokens(string category)
        {
            lock (tokens)
                return tokens.TryGetValue(category, out List<string> values) ? values.ToArray() : new string[0];
        }

        /// <summary>Every IUnitTest class and NUnit fixture; with categories, only the NUnit tests in them.</summary>
        public static void RunUnitTests(string[] category = null)
        {
            if (category == null)
            {
                foreach (Type unitTest in TypeUtilities.FindAllPublicTypes(typeof(IUnitTest)))
                    RunNativeUnitTest(unitTest);
            }
            string categories = category == null ? "" :
                "<or>" + string.Concat(category.Select(c => "<cat>" + SecurityElement.Escape(c) + "</cat>")) + "</or>";
            foreach (Type fixture in TypeUtilities.FindAllPublicTypeWithAttribute(typeof(TestFixtureAttribute)))
                RunNUnit(fixture, categories);
        }

        public static string[] GetUnitTestCategories() =>
            TypeUtilities.FindAllPublicTypeWithAttribute(typeof(TestFixtureAttribute))
                .SelectMany(fixture => new MemberInfo[] { fixture }.Concat(fixture.GetMethods()))
                .SelectMany(member => member.GetCustomAttributes<CategoryAttribute>())
                .Select(c => c.Name).Distinct().OrderBy(name => name).ToArray();

        public static UnitTestResult[] RunNativeUnitTest(Type unitTest)
        {
            object instance = Activator.CreateInstance(unitTest);
            var run = new List<UnitTestResult>();
            foreach (MethodInfo test in unitTest.GetMethods().Where(m =>
                         !m.IsStatic && !m.IsSpecialName && m.ReturnType == typeof(void) && m.GetParameters().Length == 0))
            {
                try
                {
                    test.Invoke(instance, null);
                    run.Add(new UnitTestResult(unitTest.Name, test.Name, "Passed", null));
                }
                catch (TargetInvocationException e)
                {
                    run.Add(new UnitTestResult(unitTest.Name, test.Name, "Failed", e.InnerException.Message));
                }
            }
            return Keep(run);
        }

        public static UnitTestResult[] RunNUnitTest(Type fixture) => RunNUnit(fixture, "");

        private static UnitTestResult[] RunNUnit(Type fixture, string categoryFilter)
        {
            var runner = new NUnitTestAssemblyRunner(new DefaultTestAssemblyBuilder());
            runner.Load(fixture.Assembly, new Dictionary<string, object>());
            // The elements of a filter must all match.
            ITestFilter filter = TestFilter.FromXml("<filter><class>" + fixture.FullName + "</class>" + categoryFilter + "</filter>");
            ITestResult result = runner.Run(TestListener.NULL, filter);
            return Keep(TestCases(result).Select(r =>
                new UnitTestResult(fixture.Name, r.Name, r.ResultState.Status.ToString(), r.Message)));
        }

        private static IEnumerable<ITestResult> TestCases(ITestResult result) =>
            result.Test.IsSuite ? result.Children.SelectMany(TestCases) : new[] { result };

        private static UnitTestResult[] Keep(IEnumerable<UnitTestResult> run)
        {
            UnitTestResult[] kept = run.ToArray();
            lock (results)
                results.AddRange(kept);
            if (BreakOnAssertion && Debugger.IsAttached && kept.Any(r => r.Outcome == "Failed"))
                Debugger.Break();
            return kept;
        }
    }
}
