/*
 * Declares an internal class with no members, so it holds no state and adds no behavior; because
 * no access modifier is given, only code in this assembly can refer to it.
 */
using DecisionsFramework.Data.ORMapper;
using DecisionsFramework.ServiceLayer.Actions;
using DecisionsFramework.ServiceLayer.Actions.Common;
using DecisionsFramework.ServiceLayer.Services.Accounts;
using DecisionsFramework.ServiceLayer.Services.Folder;
using DecisionsFramework.ServiceLayer.Services.Report;
using DecisionsFramework.ServiceLayer.Utilities;
using DecisionsFramework.Utilities.FrameworkUnitTests;
using NUnit.Framework;

namespace Decisions.Core.UnitTests.TestInfrastructure
{
    class UnitTestActionFactory
    {
    }
}
