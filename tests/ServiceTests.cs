/*
 * Serves the module's services on a free loopback port for this fixture's lifetime and calls them
 * through both clients. The tests check that values arrive under their category, that a client
 * uses its own binding, that failures are logged and rethrown, and that the WCF client's async
 * open and close complete.
 */
using System;
using System.Net;
using System.Net.Sockets;
using System.ServiceModel;
using System.Threading.Tasks;
using Decisions.Core.UnitTests.TestInfrastructure;
using DecisionsFramework.SL;
using DecisionsFramework.Utilities.FrameworkUnitTests;
using Example;
using NUnit.Framework;

namespace Tests
{
    public class ServiceTests
    {
        private ServiceHost[] services;

        /// <summary>
        /// Binding to port zero lets the system pick a free port. Stopping the listener releases it
        /// for the service host.
        /// </summary>
        private static string FreeLoopbackUrl()
        {
            var listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            int port = ((IPEndPoint)listener.LocalEndpoint).Port;
            listener.Stop();
            return "http://127.0.0.1:" + port + "/";
        }

        [OneTimeSetUp]
        public void Register()
        {
            // Set before registering, so hosts and clients share the new address. It stays changed
            // after the fixture ends.
            ServiceClientFactory.BaseUrl = FreeLoopbackUrl();
            services = Host.RegisterServices(Host.Load());
        }

        [OneTimeTearDown]
        public void Close()
        {
            // Closing the hosts releases the port.
            foreach (ServiceHost service in services)
                service.Close();
        }

        [Test]
        public void AValuePostedThroughEachClientArrivesUnderItsCategory()
        {
            // Host.Post posts through two clients, so the value is there twice. The category is
            // used nowhere else, so no earlier tokens are mixed in.
            Assert.That(Host.Post("build-42", "green"), Is.EqualTo(new[] { "green", "green" }));
        }

        [Test]
        public void TheClientsOwnBindingCarriesItsCall()
        {
            var client = new UnitTestInfrastructureServiceClient { Binding = ServiceClientFactory.Binding };
            var shared = ServiceClientFactory.Binding;
            // The shared binding becomes TCP while the client keeps the HTTP one it was given. The
            // call succeeding shows that the client used its own binding. The finally block
            // restores the shared binding for the other tests.
            ServiceClientFactory.Binding = new NetTcpBinding();
            try
            {
                client.PostUnitTestValue(null, "own-binding", "sent");
            }
            finally
            {
                ServiceClientFactory.Binding = shared;
            }
            Assert.That(UnitTestController.GetTokens("own-binding"), Is.EqualTo(new[] { "sent" }));
        }

        [Test]
        public void AFailedCallIsLoggedAndRethrown()
        {
            // A second free port has no listener, so this call fails to connect.
            var client = new UnitTestInfrastructureServiceClient { Url = FreeLoopbackUrl() + "UnitTestInfrastructureService" };
            string output = FolderTests.Printed(() =>
                Assert.That(() => client.PostUnitTestValue(null, "nowhere", "lost"), Throws.Exception));
            // A null category fails in the service, whose fault reply throws at the client.
            Assert.That(() => new UnitTestInfrastructureServiceClient().PostUnitTestValue(null, null, "x"), Throws.InstanceOf<FaultException>());
            // The failed connection must be logged with the client, side and method before it is
            // rethrown.
            Assert.That(output, Does.Contain("[ERROR] [UnitTestInfrastructureServiceClient] [CLIENT] [PostUnitTestValue] error calling"));
        }

        [Test]
        public void TheWcfClientReportsOpenAndCloseCompleted()
        {
            var client = new UnitTestInfrastructureServiceWCFClient(ServiceClientFactory.Binding,
                new EndpointAddress(ServiceClientFactory.BaseUrl + "UnitTestInfrastructureService"));
            var opened = new TaskCompletionSource<Exception>();
            var closed = new TaskCompletionSource<Exception>();
            client.OpenCompleted += (sender, e) => opened.SetResult(e.Error);
            client.CloseCompleted += (sender, e) => closed.SetResult(e.Error);
            client.OpenAsync();
            // Wait gives up after ten seconds. A null Error means the open completed without
            // failing.
            Assert.That(opened.Task.Wait(10000) && opened.Task.Result == null);
            client.CloseAsync();
            Assert.That(closed.Task.Wait(10000) && closed.Task.Result == null);
        }
    }
}
