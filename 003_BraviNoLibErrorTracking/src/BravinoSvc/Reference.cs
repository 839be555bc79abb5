//------------------------------------------------------------------------------
// The service reference of the vendor's error service: its contract and client.
//------------------------------------------------------------------------------

namespace BraviNo.CS.CyvaTor.Common.BravinoSvc {
    
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ServiceModel.ServiceContractAttribute(ConfigurationName="BravinoSvc.IBraviNoService")]
    public interface IBraviNoService {
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IBraviNoService/ReceiveException", ReplyAction="http://tempuri.org/IBraviNoService/ReceiveExceptionResponse")]
        void ReceiveException(string application, string version, string email, string company, string exception);
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    public partial class BraviNoServiceClient : System.ServiceModel.ClientBase<BraviNo.CS.CyvaTor.Common.BravinoSvc.IBraviNoService>, BraviNo.CS.CyvaTor.Common.BravinoSvc.IBraviNoService {
        
        public BraviNoServiceClient(System.ServiceModel.Channels.Binding binding, System.ServiceModel.EndpointAddress remoteAddress) : 
                base(binding, remoteAddress) {
        }
        
        public void ReceiveException(string application, string version, string email, string company, string exception) {
            base.Channel.ReceiveException(application, version, email, company, exception);
        }
    }
}
