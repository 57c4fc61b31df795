// Stand-in for the host framework (DecisionsFramework), which is not in this repo: folder actions, each
// keeping what the host needs to show and run it.
using System;
using DecisionsFramework.ServiceLayer.Utilities;

namespace DecisionsFramework.ServiceLayer.Actions
{
    public enum ActionRefreshScope
    {
        None,
        Folder
    }

    public enum ActionDisplayType
    {
        Default,
        Graphical,
        Contextual
    }

    public abstract class BaseActionType
    {
        public string Name { get; set; }

        public string Category { get; set; }

        public ActionRefreshScope RefreshScope { get; set; }

        public ActionDisplayType DisplayType { get; set; }
    }

    public class EntityActionType
    {
    }
}

namespace DecisionsFramework.ServiceLayer.Actions.Common
{
    public enum MakeMultiSelectionType
    {
        CheckBox
    }

    public class NavigateToFolderAction : BaseActionType
    {
    }

    public class SimpleAction : BaseActionType
    {
        public SimpleAction(string name, string category, Action handler)
        {
            Name = name;
            Category = category;
            Handler = handler;
        }

        public Action Handler { get; }
    }

    /// <summary>Runs its handler, given the user and the entity id, only when the user answers yes.</summary>
    public class YesNoAction : BaseActionType
    {
        public YesNoAction(string name, string description, Action<AbstractUserContext, string> handler, string title, string question)
        {
            Name = name;
            Handler = handler;
            Question = question;
        }

        public Action<AbstractUserContext, string> Handler { get; }

        public string Question { get; }
    }

    /// <summary>Lets the user pick among its options and hands the picked ones to its handler.</summary>
    public class AddStringMultiSelectionAction : BaseActionType
    {
        public AddStringMultiSelectionAction(string name, string description, string category,
            Action<AbstractUserContext, string, string[]> handler, MakeMultiSelectionType selectionType, string title,
            string label, string[] selected, string[] options)
        {
            Name = name;
            Category = category;
            Handler = handler;
            Options = options;
        }

        public Action<AbstractUserContext, string, string[]> Handler { get; }

        public string[] Options { get; }
    }
}
