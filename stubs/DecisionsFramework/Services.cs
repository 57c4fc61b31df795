// Stand-in for the host framework (DecisionsFramework), which is not in this repo: the types that travel
// to services, the attributes by which the host registers them, and the client side's WCF call helper.
using System;
using System.Collections.Concurrent;
using System.Runtime.Serialization;
using System.ServiceModel;
using System.ServiceModel.Channels;
using System.Xml;
using DecisionsFramework.ServiceLayer.Services.Accounts;
using DecisionsFramework.ServiceLayer.Utilities;

namespace DecisionsFramework.ServiceLayer.Utilities
{
    [DataContract]
    [KnownType(typeof(SystemUserContext))]
    public abstract class AbstractUserContext
    {
    }

    [DataContract]
    public class FrameworkFault
    {
    }

    /// <summary>The host serves the class under the name with the contract.</summary>
    [AttributeUsage(AttributeTargets.Class)]
    public class AutoRegisterServiceAttribute : Attribute
    {
        public AutoRegisterServiceAttribute(string name, Type contract)
        {
            Name = name;
            Contract = contract;
        }

        public string Name { get; }

        public Type Contract { get; }
    }

    /// <summary>Any logged-in user may call the service.</summary>
    [AttributeUsage(AttributeTargets.Class)]
    public class RegisterUserAttribute : Attribute
    {
    }
}

namespace DecisionsFramework.ServiceLayer.Services.Accounts
{
    [DataContract]
    public class SystemUserContext : AbstractUserContext
    {
    }
}

namespace DecisionsFramework.SL
{
    public static class ServiceClientFactory
    {
        public static Binding Binding { get; set; } = new BasicHttpBinding();

        /// <summary>Where the host serves its services; a service's address is this plus its name.</summary>
        public static string BaseUrl { get; set; } = "http://127.0.0.1:8733/";
    }

    /// <summary>Keeps each client call that has not ended, by its id, as created or calling.</summary>
    public static class ClientsProfiler
    {
        private static readonly ConcurrentDictionary<string, string> calls = new ConcurrentDictionary<string, string>();

        public static string CreateApiCall(string service, string method)
        {
            string id = Guid.NewGuid().ToString();
            calls[id] = "created " + service + "." + method;
            return id;
        }

        public static void CallingApi(string id) => calls[id] = "calling";

        public static void Done(string id) => calls.TryRemove(id, out _);
    }

    public class WCFCallParameterInfo
    {
        public WCFCallParameterInfo(string name, Type type, object value)
        {
            Name = name;
            Type = type;
            Value = value;
        }

        public string Name { get; }

        public Type Type { get; }

        public object Value { get; }
    }

    public class WCFCallInfo
    {
        public string ServiceUrl { get; set; }

        public string MethodName { get; set; }

        public WCFCallParameterInfo[] ParameterInfos { get; set; }

        /// <summary>The binding of the call; the shared ServiceClientFactory binding when null.</summary>
        public Binding Binding { get; set; }
    }

    public static class WCFCallHelper
    {
        private const string ContractNamespace = "http://tempuri.org/";

        /// <summary>Sends the call as a SOAP request and waits for the reply; a fault reply throws.</summary>
        public static void MakeWCFCall(WCFCallInfo callInfo)
        {
            Binding binding = callInfo.Binding ?? ServiceClientFactory.Binding;
            string service = callInfo.ServiceUrl.Substring(callInfo.ServiceUrl.LastIndexOf('/') + 1);
            // The binding's own channel factory: Mono's ChannelFactory<IRequestChannel> asks for a service contract.
            IChannelFactory<IRequestChannel> factory = binding.BuildChannelFactory<IRequestChannel>(new BindingParameterCollection());
            try
            {
                factory.Open();
                IRequestChannel channel = factory.CreateChannel(new EndpointAddress(callInfo.ServiceUrl));
                channel.Open();
                string action = ContractNamespace + "I" + service + "/" + callInfo.MethodName;
                using (Message reply = channel.Request(Message.CreateMessage(binding.MessageVersion, action, new CallBody(callInfo))))
                {
                    if (reply.IsFault)
                        throw new FaultException(MessageFault.CreateFault(reply, int.MaxValue), reply.Headers.Action);
                }
            }
            finally
            {
                factory.Abort();
            }
        }

        private class CallBody : BodyWriter
        {
            private readonly WCFCallInfo callInfo;

            public CallBody(WCFCallInfo callInfo) : base(true)
            {
                this.callInfo = callInfo;
            }

            protected override void OnWriteBodyContents(XmlDictionaryWriter writer)
            {
                writer.WriteStartElement(callInfo.MethodName, ContractNamespace);
                foreach (WCFCallParameterInfo parameter in callInfo.ParameterInfos)
                    new DataContractSerializer(parameter.Type, parameter.Name, ContractNamespace).WriteObject(writer, parameter.Value);
                writer.WriteEndElement();
            }
        }
    }
}
