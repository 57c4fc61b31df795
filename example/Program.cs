// The example host: does the host platform's part for the unit test module. It loads the modules, starts
// them, serves their services, opens the unit test folder and runs its actions from typed commands.
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.ServiceModel;
using Decisions.Core.UnitTests.TestInfrastructure;
using DecisionsFramework.Data.ORMapper;
using DecisionsFramework.ServiceLayer.Actions;
using DecisionsFramework.ServiceLayer.Actions.Common;
using DecisionsFramework.ServiceLayer.Services.Accounts;
using DecisionsFramework.ServiceLayer.Services.Folder;
using DecisionsFramework.ServiceLayer.Services.Report;
using DecisionsFramework.ServiceLayer.Utilities;
using DecisionsFramework.SL;
using DecisionsFramework.Utilities;
using DecisionsFramework.Utilities.FrameworkUnitTests;

namespace Example
{
    public static class Host
    {
        /// <summary>
        /// One system user context serves every handler call and post this host makes.
        /// </summary>
        private static readonly AbstractUserContext user = new SystemUserContext();

        /// <summary>
        /// Each read fetches the folder again from the in-memory ORM, which gives null until a
        /// folder is stored under this id. The tests expect Start to store it, so Show, Execute and
        /// Actions need Start to have run first.
        /// </summary>
        public static Folder Folder => new ORM<Folder>().Fetch("UNIT-TEST-FOLDER");

        /// <summary>The unit test module and the module assemblies at the paths.</summary>
        public static Assembly[] Load(params string[] paths) =>
            new[] { Assembly.Load("Decisions.Core.UnitTests.TestInfrastructure") }.Concat(paths.Select(Assembly.LoadFrom)).ToArray();

        /// <summary>
        /// Initializes only the classes from the given assemblies, so initializers in other loaded
        /// assemblies do not run. A second call creates fresh instances and runs Initialize again.
        /// </summary>
        public static void Start(Assembly[] modules)
        {
            // FindAllPublicTypes gives only public non-abstract classes. Activator.CreateInstance
            // throws for a class without a public parameterless constructor, and that stops Start
            // for the remaining types.
            foreach (Type type in TypeUtilities.FindAllPublicTypes(typeof(IInitializable)).Where(t => modules.Contains(t.Assembly)))
                ((IInitializable)Activator.CreateInstance(type)).Initialize();
        }

        /// <summary>Serves each class that carries AutoRegisterService at ServiceClientFactory.BaseUrl plus its name.</summary>
        public static ServiceHost[] RegisterServices(Assembly[] modules) =>
            TypeUtilities.FindAllPublicTypeWithAttribute(typeof(AutoRegisterServiceAttribute)).Where(t => modules.Contains(t.Assembly)).Select(type =>
            {
                var service = type.GetCustomAttribute<AutoRegisterServiceAttribute>();
                var host = new ServiceHost(type);
                host.AddServiceEndpoint(service.Contract, new BasicHttpBinding(), ServiceClientFactory.BaseUrl + service.Name);
                // The host listens from here on. It is returned so that the caller can close it.
                host.Open();
                return host;
            }).ToArray();

        /// <summary>The folder's behaviour, created from its stored type name.</summary>
        public static DefaultFolderBehavior Behavior(Folder folder) =>
            (DefaultFolderBehavior)Activator.CreateInstance(AppDomain.CurrentDomain.GetAssemblies()
                .Select(a => a.GetType(folder.FolderBehaviorType)).First(t => t != null));

        /// <summary>
        /// Offers two proposed actions and lets the folder's behaviour choose the final list. The
        /// base behaviour returns the proposals unchanged. Each call builds a new behaviour and a
        /// new list, so a name change such as the assertion toggle shows on the next call.
        /// </summary>
        public static BaseActionType[] Actions(Folder folder) =>
            Behavior(folder).GetFolderActions(folder, new BaseActionType[]
            {
                new NavigateToFolderAction { Name = "Go to Parent Folder", Category = "Navigate" },
                new SimpleAction("Delete Folder", "Manage", () => { })
            }, new EntityActionType[0]);

        /// <summary>
        /// Main calls this at start and again after every command, so the printed results and
        /// actions always reflect the latest state.
        /// </summary>
        public static void Show()
        {
            Folder folder = Folder;
            DefaultFolderBehavior behavior = Behavior(folder);
            Console.WriteLine("Folder: " + folder.EntityName + "\nPage: " + behavior.GetDefaultPageName(folder));
            // OrderBy is stable, so reports with equal Order keep the behaviour's order.
            foreach (DefaultFolderReport report in behavior.GetFolderReports(folder).OrderBy(r => r.Order))
                Console.WriteLine("Report: " + report.ReportName);
            foreach (UnitTestResult result in UnitTestController.Results)
                Console.WriteLine("Result: " + result);
            foreach (BaseActionType action in Actions(folder))
                Console.WriteLine("Action: " + action.Name + " (" + action.Category + ")" +
                    (action is AddStringMultiSelectionAction choice ? ": " + string.Join(", ", choice.Options) : ""));
        }

        /// <summary>Runs the action named before the colon, with the comma-separated answers after it.</summary>
        public static void Execute(string command, TextReader input)
        {
            // With a count of two, only the first colon splits. "By Class: A, B" gives "By Class"
            // and " A, B", later colons stay in the answers, and a command without a colon gives
            // one part.
            string[] parts = command.Split(new[] { ':' }, 2);
            Folder folder = Folder;
            // The trimmed name must match exactly. An unknown name gives null, which none of the
            // type tests below match, so it ends at "Nothing to run".
            BaseActionType action = Actions(folder).FirstOrDefault(a => a.Name == parts[0].Trim());
            // Any handler exception is caught and printed, so a failing action does not end the
            // command loop.
            try
            {
                // Answers are trimmed and blanks dropped. "By Class: A, , B" passes A and B, and
                // no colon passes an empty array.
                if (action is SimpleAction simple)
                    simple.Handler();
                else if (action is AddStringMultiSelectionAction choice)
                    choice.Handler(user, folder.FolderID, parts.Length < 2 ? new string[0] :
                        parts[1].Split(',').Select(s => s.Trim()).Where(s => s != "").ToArray());
                else if (action is YesNoAction question)
                {
                    Console.WriteLine(question.Question + " (yes/no)");
                    // Only "yes" after trimming confirms. "Yes", "y" or the end of input all
                    // decline, because ReadLine's null makes the comparison false.
                    if (input.ReadLine()?.Trim() == "yes")
                        question.Handler(user, folder.FolderID);
                }
                else
                    Console.WriteLine("Nothing to run: " + command);
            }
            catch (Exception e)
            {
                // Only the exception's type name and message are printed. The tests look for
                // "Start Debugger failed: NotImplementedException".
                Console.WriteLine(action.Name + " failed: " + e.GetType().Name + ": " + e.Message);
            }
        }

        /// <summary>Posts the value through both clients and gives what a test reads for the category.</summary>
        public static string[] Post(string category, string value)
        {
            // The value is posted once through each client. On a fresh category a working round
            // trip therefore leaves it twice, as in green, green.
            new UnitTestInfrastructureServiceClient().PostUnitTestValue(user, category, value);
            var client = new UnitTestInfrastructureServiceWCFClient(ServiceClientFactory.Binding,
                new EndpointAddress(ServiceClientFactory.BaseUrl + "UnitTestInfrastructureService"));
            client.PostUnitTestValue(user, category, value);
            // An exception from either call skips Close and goes up to Main, which prints "post
            // failed".
            client.Close();
            // The tokens live in this process's memory, so they show the posts only because the
            // services run in this same process.
            return UnitTestController.GetTokens(category);
        }
    }

    /// <summary>
    /// Runs the host until the input ends. Each line is either a post command or an action command.
    /// </summary>
    public static class Program
    {
        public static void Main(string[] args)
        {
            // Must come before RegisterServices and before any client is made, since both read
            // BaseUrl.
            ServiceClientFactory.BaseUrl = Environment.GetEnvironmentVariable("UNIT_TEST_BASE_URL") ?? ServiceClientFactory.BaseUrl;
            // The arguments are paths of extra module assemblies to load with the unit test
            // module.
            Assembly[] modules = Host.Load(args);
            Host.Start(modules);
            ServiceHost[] services = Host.RegisterServices(modules);
            Host.Show();
            // The third clause reprints the folder after every command. A null line at the end of
            // input stops the loop.
            for (string line; (line = Console.ReadLine()) != null; Host.Show())
            {
                string[] words = line.Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
                // Only exactly three words beginning with post make a post, as in "post build-42
                // green", so values cannot hold spaces. Any other line, even "post a b c", is
                // treated as an action.
                if (words.Length != 3 || words[0] != "post")
                    Host.Execute(line, Console.In);
                else
                {
                    try
                    {
                        Console.WriteLine(words[1] + ": " + string.Join(", ", Host.Post(words[1], words[2])));
                    }
                    catch (Exception e)
                    {
                        Console.WriteLine("post failed: " + e.Message);
                    }
                }
            }
            // The hosts are closed only after input ends. An exception escaping the loop skips
            // this.
            foreach (ServiceHost service in services)
                service.Close();
        }
    }
}
