/*
 * Creates shared WCF configuration objects once per process. These are a debug behavior that puts
 * exception details in faults, metadata-exchange endpoints for named pipe, HTTP, HTTPS and TCP,
 * and an unsecured named-pipe binding with two-minute timeouts and maximal size limits. Each
 * Shared field refers to the same object as its counterpart rather than a copy.
 */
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
      DefaultDebugBehavior.IncludeExceptionDetailInFaults = true;
      // Same instance as DefaultDebugBehavior, so changing either changes what both fields return.
      SharedDebugBehavior = DefaultDebugBehavior;

      // All four metadata endpoints share this one contract description, and each is created with
      // a null address.
      MetadataContract = new ContractDescription("IMetadataExchange");
      MexNamedPipeEndpoint = new ServiceEndpoint(MetadataContract, MetadataExchangeBindings.CreateMexNamedPipeBinding(), null);
      MexHttpEndpoint = new ServiceEndpoint(MetadataContract, MetadataExchangeBindings.CreateMexHttpBinding(), null);
      MexHttpsEndpoint = new ServiceEndpoint(MetadataContract, MetadataExchangeBindings.CreateMexHttpsBinding(), null);
      MexTcpEndpoint = new ServiceEndpoint(MetadataContract, MetadataExchangeBindings.CreateMexTcpBinding(), null);

      // Security mode None gives the pipe no transport security.
      NamedPipeBinding = new NetNamedPipeBinding(NetNamedPipeSecurityMode.None);
      NamedPipeBinding.OpenTimeout = TimeSpan.FromMinutes(2.0);
      NamedPipeBinding.CloseTimeout = TimeSpan.FromMinutes(2.0);
      NamedPipeBinding.SendTimeout = TimeSpan.FromMinutes(2.0);
      NamedPipeBinding.ReceiveTimeout = TimeSpan.FromMinutes(2.0);
      // Setting MaxReceivedMessageSize and MaxBufferSize both to int.MaxValue keeps them equal,
      // which WCF requires for buffered transfer.
      NamedPipeBinding.MaxReceivedMessageSize = int.MaxValue;
      NamedPipeBinding.MaxBufferPoolSize = int.MaxValue;
      NamedPipeBinding.MaxBufferSize = int.MaxValue;
      NamedPipeBinding.ReaderQuotas.MaxStringContentLength = int.MaxValue;
      // Alias of NamedPipeBinding, so the settings above apply through either field.
      SharedBinding = NamedPipeBinding;
    }
  }
}
