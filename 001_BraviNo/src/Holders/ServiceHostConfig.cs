using System;
using System.Diagnostics;
using System.ServiceModel;
using System.ServiceModel.Description;
using BraviNo.FS.CyvaTor.Common;

namespace Holders
{
  internal static class ServiceHostConfig
  {
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    internal static readonly ServiceDebugBehavior SharedDebugBehavior;

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    internal static readonly ServiceDebugBehavior DefaultDebugBehavior;

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    internal static readonly ContractDescription MetadataContract;

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    internal static readonly ServiceEndpoint MexNamedPipeEndpoint;

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    internal static readonly ServiceEndpoint MexHttpEndpoint;

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    internal static readonly ServiceEndpoint MexHttpsEndpoint;

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    internal static readonly ServiceEndpoint MexTcpEndpoint;

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    internal static readonly NetNamedPipeBinding SharedBinding;

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    internal static readonly NetNamedPipeBinding NamedPipeBinding;

    static ServiceHostConfig()
    {
      DefaultDebugBehavior = new ServiceDebugBehavior();
      WCFUtils.DefaultDebugBehavior.IncludeExceptionDetailInFaults = true;
      SharedDebugBehavior = WCFUtils.DefaultDebugBehavior;

      MetadataContract = new ContractDescription("IMetadataExchange");
      MexNamedPipeEndpoint = new ServiceEndpoint(WCFUtils.mexDesc, MetadataExchangeBindings.CreateMexNamedPipeBinding(), null);
      MexHttpEndpoint = new ServiceEndpoint(WCFUtils.mexDesc, MetadataExchangeBindings.CreateMexHttpBinding(), null);
      MexHttpsEndpoint = new ServiceEndpoint(WCFUtils.mexDesc, MetadataExchangeBindings.CreateMexHttpsBinding(), null);
      MexTcpEndpoint = new ServiceEndpoint(WCFUtils.mexDesc, MetadataExchangeBindings.CreateMexTcpBinding(), null);

      NamedPipeBinding = new NetNamedPipeBinding(NetNamedPipeSecurityMode.None);
      WCFUtils.DefaultNamedPipeBinding.OpenTimeout = TimeSpan.FromMinutes(2.0);
      WCFUtils.DefaultNamedPipeBinding.CloseTimeout = TimeSpan.FromMinutes(2.0);
      WCFUtils.DefaultNamedPipeBinding.SendTimeout = TimeSpan.FromMinutes(2.0);
      WCFUtils.DefaultNamedPipeBinding.ReceiveTimeout = TimeSpan.FromMinutes(2.0);
      WCFUtils.DefaultNamedPipeBinding.MaxReceivedMessageSize = int.MaxValue;
      WCFUtils.DefaultNamedPipeBinding.MaxBufferPoolSize = int.MaxValue;
      WCFUtils.DefaultNamedPipeBinding.MaxBufferSize = int.MaxValue;
      WCFUtils.DefaultNamedPipeBinding.ReaderQuotas.MaxStringContentLength = int.MaxValue;
      SharedBinding = WCFUtils.DefaultNamedPipeBinding;
    }
  }
}
