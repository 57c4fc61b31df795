/*
 * Sends a category and value, along with the caller's user context, to the remote unit-test
 * infrastructure service through a generic WCF call helper. Each call resolves its binding and
 * URL, preferring values set on the instance and otherwise using the shared factory defaults. It
 * then builds the call description and invokes it, logging and profiling around the call. Failures
 * are logged and rethrown, and the finally block logs the elapsed time and closes the profiler
 * entry whether the call succeeds or not.
 */
using System;
using System.ServiceModel;
using System.ServiceModel.Channels;
using DecisionsFramework;
using DecisionsFramework.ServiceLayer.Utilities;
using DecisionsFramework.SL;
using DecisionsFramework.Utilities;

namespace Decisions.Core.UnitTests.TestInfrastructure
{
	public class UnitTestInfrastructureServiceClient
	{
		private Log log = new Log("UnitTestInfrastructureServiceClient");

		private string url;
		public virtual string Url
		{
			get { return this.url; }
			set { this.url = value; }
		}
		private Binding binding;
		public virtual Binding Binding
		{
			get { return this.binding; }
			set { this.binding = value; }
		}

		public virtual void PostUnitTestValue(AbstractUserContext userContext, string category, string value)
		{
			string funcId = ClientsProfiler.CreateApiCall("Decisions.Core.UnitTests.TestInfrastructure.IUnitTestInfrastructureService", "PostUnitTestValue");

			System.ServiceModel.Channels.Binding callBinding;
			string callUrl;

			// Resolved on every call, so a later change to Binding or Url takes effect on the next
			// call.
			if (this.Binding == null)
				callBinding = ServiceClientFactory.Binding;
			else
				callBinding = this.Binding;

			// The service name is appended to the base URL with no separator inserted.
			if (this.Url == null)
				callUrl = ServiceClientFactory.BaseUrl + "UnitTestInfrastructureService";
			else
				callUrl = this.Url;

			DateTime start = DateUtilities.Now();
			try
			{
				log.Debug("[CLIENT] [PostUnitTestValue] calling");
				ClientsProfiler.CallingApi(funcId);

				WCFCallInfo callInfo = new WCFCallInfo();
				callInfo.ServiceUrl = callUrl;
				callInfo.MethodName = "PostUnitTestValue";
				callInfo.Binding = callBinding;

				// Names and order follow the PostUnitTestValue contract parameters: userContext,
				// category, value.
				System.Collections.Generic.List<WCFCallParameterInfo> parameterInfos = new System.Collections.Generic.List<WCFCallParameterInfo>();
				WCFCallParameterInfo userContextParamInfo = new WCFCallParameterInfo("userContext", typeof(AbstractUserContext), userContext);
				parameterInfos.Add(userContextParamInfo);
				WCFCallParameterInfo categoryParamInfo = new WCFCallParameterInfo("category", typeof(string), category);
				parameterInfos.Add(categoryParamInfo);
				WCFCallParameterInfo valueParamInfo = new WCFCallParameterInfo("value", typeof(string), value);
				parameterInfos.Add(valueParamInfo);

				callInfo.ParameterInfos = parameterInfos.ToArray();

				WCFCallHelper.MakeWCFCall(callInfo);
				return;
			}
			catch (Exception ex)
			{
				log.Error(ex, "[CLIENT] [PostUnitTestValue] error calling");
				// A bare throw keeps the original stack trace for the caller.
				throw;
			}
			finally
			{
				// Elapsed time is rounded to two decimals, so 1.2345 seconds is logged as "1.23s".
				log.Debug("[CLIENT] [PostUnitTestValue] [END] : " + Math.Round((DateUtilities.Now() - start).TotalSeconds, 2) + "s");
				ClientsProfiler.Done(funcId);
			}
		}
	}
}
