// Stand-in for the host framework (DecisionsFramework), which is not in this repo: logging, dates and
// the lookup of public types in the assemblies loaded in this process.
using System;
using System.Linq;
using System.Reflection;

namespace DecisionsFramework
{
    /// <summary>Writes each line with its level and tag to the console.</summary>
    public class Log
    {
        private readonly string tag;

        public Log(string tag)
        {
            this.tag = tag;
        }

        public void Debug(string message) => Write("DEBUG", message);

        public void Error(string message) => Write("ERROR", message);

        public void Error(Exception exception, string message) => Write("ERROR", message + ": " + exception);

        private void Write(string level, string message) => Console.WriteLine("[" + level + "] [" + tag + "] " + message);
    }
}

namespace DecisionsFramework.Utilities
{
    public static class DateUtilities
    {
        public static DateTime Now() => DateTime.Now;
    }

    public static class TypeUtilities
    {
        /// <summary>The public non-abstract classes assignable to the given type.</summary>
        public static Type[] FindAllPublicTypes(Type type) =>
            PublicClasses().Where(t => !t.IsAbstract && type.IsAssignableFrom(t)).ToArray();

        /// <summary>The public classes that carry the given attribute.</summary>
        public static Type[] FindAllPublicTypeWithAttribute(Type attribute) =>
            PublicClasses().Where(t => t.IsDefined(attribute, false)).ToArray();

        private static Type[] PublicClasses() =>
            AppDomain.CurrentDomain.GetAssemblies().Where(a => !a.IsDynamic).SelectMany(ExportedTypes).Where(t => t.IsClass).ToArray();

        private static Type[] ExportedTypes(Assembly assembly)
        {
            try
            {
                return assembly.GetExportedTypes();
            }
            catch (Exception)
            {
                // An assembly whose own references can't be loaded offers no types.
                return new Type[0];
            }
        }
    }
}
