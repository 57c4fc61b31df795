// Stand-in for the host framework (DecisionsFramework), which is not in this repo: folders, their
// behaviours and reports, and the ORM, which keeps entities in memory in place of the host's database.
using System.Collections.Generic;
using DecisionsFramework.Data.ORMapper;
using DecisionsFramework.ServiceLayer.Actions;
using DecisionsFramework.ServiceLayer.Services.Report;

namespace DecisionsFramework.ServiceLayer
{
    public static class Constants
    {
        public const string PERFORMANCE_FOLDER_ID = "PERFORMANCE-FOLDER";
    }
}

namespace DecisionsFramework.ServiceLayer.Utilities
{
    /// <summary>A module's class that the host starts once it has loaded the module.</summary>
    public interface IInitializable
    {
        void Initialize();
    }
}

namespace DecisionsFramework.Data.ORMapper
{
    public class ORM<T> where T : class
    {
        private static readonly Dictionary<string, T> entities = new Dictionary<string, T>();

        /// <summary>The entity stored under the id, or null when there is none.</summary>
        public T Fetch(string id)
        {
            lock (entities)
                return entities.TryGetValue(id, out T entity) ? entity : null;
        }

        internal void Store(string id, T entity)
        {
            lock (entities)
                entities[id] = entity;
        }
    }
}

namespace DecisionsFramework.ServiceLayer.Services.Folder
{
    public class Folder
    {
        public string FolderID { get; set; }

        public string EntityFolderID { get; set; }

        public string EntityName { get; set; }

        /// <summary>The full name of the DefaultFolderBehavior class that the host creates for this folder.</summary>
        public string FolderBehaviorType { get; set; }

        public void Store() => new ORM<Folder>().Store(FolderID, this);
    }

    public class DefaultFolderBehavior
    {
        public virtual BaseActionType[] GetFolderActions(Folder folder, BaseActionType[] proposedActions, EntityActionType[] types) => proposedActions;

        public virtual string GetDefaultPageName(Folder folder) => null;

        public virtual DefaultFolderReport[] GetFolderReports(Folder folder) => new DefaultFolderReport[0];
    }
}

namespace DecisionsFramework.ServiceLayer.Services.Report
{
    public class DefaultFolderReport
    {
        public int Order { get; set; }

        public string ReportId { get; set; }

        public string ReportName { get; set; }
    }
}
