using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.Net;
using System.ServiceModel;
using System.ServiceModel.Channels;
using System.Threading;
using DecisionsFramework.ServiceLayer.Utilities;

namespace Decisions.Core.UnitTests.TestInfrastructure
{
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ServiceModel.ServiceContractAttribute(ConfigurationName="Decisions.Core.UnitTests.TestInfrastructure.IUnitTestInfrastructureService")]
    public interface IUnitTestInfrastructureService
    {
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://tempuri.org/IUnitTestInfrastructureService/PostUnitTestValue", ReplyAction="http://tempuri.org/IUnitTestInfrastructureService/PostUnitTestValueResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(DecisionsFramework.ServiceLayer.Utilities.FrameworkFault), Action="http://tempuri.org/FrameworkFaultAction", Name="FrameworkFault", Namespace="http://schemas.datacontract.org/2004/07/DecisionsFramework.ServiceLayer.Utilities")]
        System.IAsyncResult BeginPostUnitTestValue(DecisionsFramework.ServiceLayer.Utilities.AbstractUserContext userContext, string category, string value, System.AsyncCallback callback, object asyncState);
        
        void EndPostUnitTestValue(System.IAsyncResult result);
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    public class UnitTestInfrastructureServiceWCFClient : System.ServiceModel.ClientBase<Decisions.Core.UnitTests.TestInfrastructure.IUnitTestInfrastructureService>, Decisions.Core.UnitTests.TestInfrastructure.IUnitTestInfrastructureService
    {
        private System.ServiceModel.ClientBase<Decisions.Core.UnitTests.TestInfrastructure.IUnitTestInfrastructureService>.BeginOperationDelegate onBeginOpenDelegate;

		private System.ServiceModel.ClientBase<Decisions.Core.UnitTests.TestInfrastructure.IUnitTestInfrastructureService>.EndOperationDelegate onEndOpenDelegate;

		private System.Threading.SendOrPostCallback onOpenCompletedDelegate;

		private System.ServiceModel.ClientBase<Decisions.Core.UnitTests.TestInfrastructure.IUnitTestInfrastructureService>.BeginOperationDelegate onBeginCloseDelegate;

		private System.ServiceModel.ClientBase<Decisions.Core.UnitTests.TestInfrastructure.IUnitTestInfrastructureService>.EndOperationDelegate onEndCloseDelegate;

		private System.Threading.SendOrPostCallback onCloseCompletedDelegate;

		private EventHandler<System.ComponentModel.AsyncCompletedEventArgs> openCompletedHandler;

		private EventHandler<System.ComponentModel.AsyncCompletedEventArgs> closeCompletedHandler;
		
        public UnitTestInfrastructureServiceWCFClient()
        {
        }
        
        public UnitTestInfrastructureServiceWCFClient(string endpointConfigurationName) : 
                base(endpointConfigurationName)
        {
        }
        
        public UnitTestInfrastructureServiceWCFClient(string endpointConfigurationName, string remoteAddress) : 
                base(endpointConfigurationName, remoteAddress)
        {
        }
        
        public UnitTestInfrastructureServiceWCFClient(string endpointConfigurationName, System.ServiceModel.EndpointAddress remoteAddress) : 
                base(endpointConfigurationName, remoteAddress)
        {
        }
        
        public UnitTestInfrastructureServiceWCFClient(System.ServiceModel.Channels.Binding binding, System.ServiceModel.EndpointAddress remoteAddress) : 
                base(binding, remoteAddress)
        {
        }
        
        public System.Net.CookieContainer CookieContainer
        {
            get
            {
                System.ServiceModel.Channels.IHttpCookieContainerManager httpCookieContainerManager = this.InnerChannel.GetProperty<System.ServiceModel.Channels.IHttpCookieContainerManager>();
                if ((httpCookieContainerManager != null))
                {
                    return httpCookieContainerManager.CookieContainer;
                }
                else
                {
                    return null;
                }
            }
            set
            {
                System.ServiceModel.Channels.IHttpCookieContainerManager httpCookieContainerManager = this.InnerChannel.GetProperty<System.ServiceModel.Channels.IHttpCookieContainerManager>();
                if ((httpCookieContainerManager != null))
                {
                    httpCookieContainerManager.CookieContainer = value;
                }
                else
                {
                    throw new System.InvalidOperationException("Unable to set the CookieContainer. Please make sure the binding contains an HttpCookieContainerBindingElement.");
                }
            }
        }
        
        public event System.EventHandler<System.ComponentModel.AsyncCompletedEventArgs> OpenCompleted
        {
            add
            {
                System.EventHandler<System.ComponentModel.AsyncCompletedEventArgs> openCompleted = this.openCompletedHandler;
				System.EventHandler<System.ComponentModel.AsyncCompletedEventArgs> cache;
				do
				{
					cache = openCompleted;
					System.EventHandler<System.ComponentModel.AsyncCompletedEventArgs> newValue = (System.EventHandler<System.ComponentModel.AsyncCompletedEventArgs>)System.Delegate.Combine(cache, value);
					openCompleted = System.Threading.Interlocked.CompareExchange(ref this.openCompletedHandler, newValue, cache);
				} while ((object)openCompleted != (object)cache);
            }
            remove
            {
				System.EventHandler<System.ComponentModel.AsyncCompletedEventArgs> openCompleted = this.openCompletedHandler;
				System.EventHandler<System.ComponentModel.AsyncCompletedEventArgs> cache;
				do
				{
					cache = openCompleted;
					System.EventHandler<System.ComponentModel.AsyncCompletedEventArgs> newValue = (System.EventHandler<System.ComponentModel.AsyncCompletedEventArgs>)System.Delegate.Remove(cache, value);
					openCompleted = System.Threading.Interlocked.CompareExchange(ref this.openCompletedHandler, newValue, cache);
				} while ((object)openCompleted != (object)cache);
            }
        }
        
        public event System.EventHandler<System.ComponentModel.AsyncCompletedEventArgs> CloseCompleted
        {
            add
            {
				System.EventHandler<System.ComponentModel.AsyncCompletedEventArgs> closeCompleted = this.closeCompletedHandler;
				System.EventHandler<System.ComponentModel.AsyncCompletedEventArgs> cache;
				do
				{
					cache = closeCompleted;
					System.EventHandler<System.ComponentModel.AsyncCompletedEventArgs> newValue = (System.EventHandler<System.ComponentModel.AsyncCompletedEventArgs>)System.Delegate.Combine(cache, value);
					closeCompleted = System.Threading.Interlocked.CompareExchange(ref this.closeCompletedHandler, newValue, cache);
				} while ((object)closeCompleted != (object)cache);
            }
            remove
            {
				System.EventHandler<System.ComponentModel.AsyncCompletedEventArgs> closeCompleted = this.closeCompletedHandler;
				System.EventHandler<System.ComponentModel.AsyncCompletedEventArgs> cache;
				do
				{
					cache = closeCompleted;
					System.EventHandler<System.ComponentModel.AsyncCompletedEventArgs> newValue = (System.EventHandler<System.ComponentModel.AsyncCompletedEventArgs>)System.Delegate.Remove(cache, value);
					closeCompleted = System.Threading.Interlocked.CompareExchange(ref this.closeCompletedHandler, newValue, cache);
				} while ((object)closeCompleted != (object)cache);
            }
        }
        
        System.IAsyncResult Decisions.Core.UnitTests.TestInfrastructure.IUnitTestInfrastructureService.BeginPostUnitTestValue(DecisionsFramework.ServiceLayer.Utilities.AbstractUserContext userContext, string category, string value, System.AsyncCallback callback, object asyncState)
        {
            return base.Channel.BeginPostUnitTestValue(userContext, category, value, callback, asyncState);
        }

        void Decisions.Core.UnitTests.TestInfrastructure.IUnitTestInfrastructureService.EndPostUnitTestValue(System.IAsyncResult result)
        {
            base.Channel.EndPostUnitTestValue(result);
        }

		private System.IAsyncResult OnBeginOpen(object[] inValues, System.AsyncCallback callback, object asyncState)
		{
			return ((System.ServiceModel.ICommunicationObject)(this)).BeginOpen(callback, asyncState);
		}

		private object[] OnEndOpen(System.IAsyncResult result)
		{
			((System.ServiceModel.ICommunicationObject)(this)).EndOpen(result);
			return null;
		}

		private void OnOpenCompleted(object state)
		{
			if ((this.openCompletedHandler != null))
			{
				System.ServiceModel.ClientBase<Decisions.Core.UnitTests.TestInfrastructure.IUnitTestInfrastructureService>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<Decisions.Core.UnitTests.TestInfrastructure.IUnitTestInfrastructureService>.InvokeAsyncCompletedEventArgs)(state));
				this.openCompletedHandler(this, new AsyncCompletedEventArgs(e.Error, e.Cancelled, e.UserState));
			}
		}

		public void OpenAsync()
		{
			this.OpenAsync(null);
		}

		public void OpenAsync(object userState)
		{
			if ((this.onBeginOpenDelegate == null))
			{
				this.onBeginOpenDelegate = new System.ServiceModel.ClientBase<Decisions.Core.UnitTests.TestInfrastructure.IUnitTestInfrastructureService>.BeginOperationDelegate(OnBeginOpen);
			}
			if ((this.onEndOpenDelegate == null))
			{
				this.onEndOpenDelegate = new System.ServiceModel.ClientBase<Decisions.Core.UnitTests.TestInfrastructure.IUnitTestInfrastructureService>.EndOperationDelegate(OnEndOpen);
			}
			if ((this.onOpenCompletedDelegate == null))
			{
				this.onOpenCompletedDelegate = new System.Threading.SendOrPostCallback(OnOpenCompleted);
			}
			base.InvokeAsync(this.onBeginOpenDelegate, null, this.onEndOpenDelegate, this.onOpenCompletedDelegate, userState);
		}

		private System.IAsyncResult OnBeginClose(object[] inValues, System.AsyncCallback callback, object asyncState)
		{
			return ((System.ServiceModel.ICommunicationObject)(this)).BeginClose(callback, asyncState);
		}

		private object[] OnEndClose(System.IAsyncResult result)
		{
			((System.ServiceModel.ICommunicationObject)(this)).EndClose(result);
			return null;
		}

		private void OnCloseCompleted(object state)
		{
			if ((this.closeCompletedHandler != null))
			{
				System.ServiceModel.ClientBase<Decisions.Core.UnitTests.TestInfrastructure.IUnitTestInfrastructureService>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<Decisions.Core.UnitTests.TestInfrastructure.IUnitTestInfrastructureService>.InvokeAsyncCompletedEventArgs)(state));
				this.closeCompletedHandler(this, new AsyncCompletedEventArgs(e.Error, e.Cancelled, e.UserState));
			}
		}

		public void CloseAsync()
		{
			this.CloseAsync(null);
		}

		public void CloseAsync(object userState)
		{
			if ((this.onBeginCloseDelegate == null))
			{
				this.onBeginCloseDelegate = new System.ServiceModel.ClientBase<Decisions.Core.UnitTests.TestInfrastructure.IUnitTestInfrastructureService>.BeginOperationDelegate(OnBeginClose);
			}
			if ((this.onEndCloseDelegate == null))
			{
				this.onEndCloseDelegate = new System.ServiceModel.ClientBase<Decisions.Core.UnitTests.TestInfrastructure.IUnitTestInfrastructureService>.EndOperationDelegate(OnEndClose);
			}
			if ((this.onCloseCompletedDelegate == null))
			{
				this.onCloseCompletedDelegate = new System.Threading.SendOrPostCallback(OnCloseCompleted);
			}
			base.InvokeAsync(this.onBeginCloseDelegate, null, this.onEndCloseDelegate, this.onCloseCompletedDelegate, userState);
		}

		protected override Decisions.Core.UnitTests.TestInfrastructure.IUnitTestInfrastructureService CreateChannel()
		{
			return new UnitTestInfrastructureServiceClientChannel(this);
		}

        public virtual void PostUnitTestValue(DecisionsFramework.ServiceLayer.Utilities.AbstractUserContext userContext, string category, string value)
        {
			System.IAsyncResult result = ((Decisions.Core.UnitTests.TestInfrastructure.IUnitTestInfrastructureService)(this)).BeginPostUnitTestValue(userContext, category, value, null, null);
			((Decisions.Core.UnitTests.TestInfrastructure.IUnitTestInfrastructureService)(this)).EndPostUnitTestValue(result);
        }

		private class UnitTestInfrastructureServiceClientChannel : System.ServiceModel.ClientBase<Decisions.Core.UnitTests.TestInfrastructure.IUnitTestInfrastructureService>.ChannelBase<Decisions.Core.UnitTests.TestInfrastructure.IUnitTestInfrastructureService>, Decisions.Core.UnitTests.TestInfrastructure.IUnitTestInfrastructureService
		{
			public UnitTestInfrastructureServiceClientChannel(System.ServiceModel.ClientBase<Decisions.Core.UnitTests.TestInfrastructure.IUnitTestInfrastructureService> client) : 
                    base(client)
			{
			}

			public System.IAsyncResult BeginPostUnitTestValue(DecisionsFramework.ServiceLayer.Utilities.AbstractUserContext userContext, string category, string value, System.AsyncCallback callback, object asyncState)
			{
				object[] _args = new object[3];
				_args[0] = userContext;
				_args[1] = category;
				_args[2] = value; 
				System.IAsyncResult _result = base.BeginInvoke("PostUnitTestValue", _args, callback, asyncState);
				return _result;
			}

			public void EndPostUnitTestValue(System.IAsyncResult result)
			{
				object[] _args = new object[0]; 
				base.EndInvoke("PostUnitTestValue", _args, result);
			}
		}
    }
}
