/*
 * Defines a service contract with one operation, which passes the caller's category and value to
 * UnitTestController.AddToken. The implementing class is auto-registered under the name
 * "UnitTestInfrastructureService" and is marked with RegisterUser.
 */
using DecisionsFramework.ServiceLayer.Utilities;
using DecisionsFramework.Utilities.FrameworkUnitTests;
using System.ServiceModel;

namespace Decisions.Core.UnitTests.TestInfrastructure
{
    [ServiceContract]
    public interface IUnitTestInfrastructureService
    {
        [OperationContract]
        void PostUnitTestValue(AbstractUserContext userContext, string category, string value);

    }

    [AutoRegisterService("UnitTestInfrastructureService", typeof(IUnitTestInfrastructureService))]
    [RegisterUser]
    public class UnitTestInfrastructureService : IUnitTestInfrastructureService
    {
        public void PostUnitTestValue(AbstractUserContext userContext, string category, string value)
        {
            UnitTestController.AddToken(category, value);
        }
    }

}
